using System.Collections.Generic;
using System.Linq;
using InfiniTec.Collection.Generic;
using Brarebex.Collections.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.MailValidation;

namespace Brarebex.EvdaDor.MessageTracking
{
	/// <summary>
	/// Collects encryption and signing entries for one message. List changes take OperationsLock,
	/// which callers can take too.
	/// </summary>
	public sealed class CryptographicOperationInfos
	{
		private List<ExtendableValidationEntry> _Operations = new List<ExtendableValidationEntry>();

		public object OperationsLock { get; } = new object();

		public ContentEncryptionMode ContentEncryptionMode { get; set; }
		public bool WasMailBlockedBecauseOfEncryption { get; set; }
		public bool WasExistingSignatureRemoved { get; set; }

		/// <summary>
		/// Returns the live list, so enumerating while another thread adds can fail unless the
		/// caller holds OperationsLock.
		/// </summary>
		public IEnumerable<ExtendableValidationEntry> Operations => _Operations;

		/// <summary>
		/// The clone gets its own list copy, but the entries themselves are shared.
		/// </summary>
		public CryptographicOperationInfos Clone()
		{
			return new CryptographicOperationInfos
			{
				_Operations = Operations.ToList(),
				ContentEncryptionMode = ContentEncryptionMode,
				WasExistingSignatureRemoved = WasExistingSignatureRemoved,
				WasMailBlockedBecauseOfEncryption = WasMailBlockedBecauseOfEncryption
			};
		}

		public void Add(IEnumerable<ExtendableValidationEntry> operations)
		{
			if (operations == null)
			{
				throw new System.ArgumentNullException(nameof(operations));
			}

			foreach (ExtendableValidationEntry operation in operations)
			{
				Add(operation);
			}
		}

		public void Add(ExtendableValidationEntry operation)
		{
			if (operation == null)
			{
				throw new System.ArgumentNullException(nameof(operation));
			}

			lock (OperationsLock)
			{
				// Operationen mit der gleichen ID sollen nicht mehrfach vorkommen
				if (_Operations.Any(o => o.Id == operation.Id))
				{
					_Operations.RemoveAll(e => e.Id == operation.Id);
				}

				_Operations.Add(operation);
			}
		}

		/// <summary>
		/// Removes all no encryption performed entries for recipient who have a encryption entry
		/// </summary>
		public void CleanupEncryptionEntries()
		{
			lock (OperationsLock)
			{
				List<EmailAddress> encryptedRecipients = Operations
					.OfType<IRecipientEncryption>()
					.SelectMany(r => r.Recipients)
					.ToList();

				// we use an execute here, because the enumerable is cached. So by executing it, we start the search before we remove the items from the collection
				IReadOnlyList<NoEncryptionPerformed> todelete = Operations.OfType<NoEncryptionPerformed>()
					.Where(e => encryptedRecipients.Contains(e.Recipient))
					.Execute();

				_Operations.RemoveAll(todelete);
			}
		}

		/// <summary>
		/// Removes PDF encryption and no-encryption entries so the fallback encryption can record
		/// fresh ones.
		/// </summary>
		public void PrepareFallbackEncryption()
		{
			lock (OperationsLock)
			{
				_Operations.RemoveAll(_Operations.OfType<PdfEncryption>().MaterializeIfRequired());
				_Operations.RemoveAll(_Operations.OfType<NoEncryptionPerformed>().MaterializeIfRequired());
			}
		}
	}
}
