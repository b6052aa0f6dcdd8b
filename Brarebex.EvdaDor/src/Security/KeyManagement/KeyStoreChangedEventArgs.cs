using System;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Event that is raised when a certificate store has changed.
	/// </summary>
	public class KeyStoreChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Create a new instance of the <see cref="KeyStoreChangedEventArgs"/> type.
		/// </summary>
		/// <param name="tenantId">The tenant that was changed.</param>
		/// <param name="action">Action the changed the certificates.</param>
		/// <param name="mailAddress">Email address on which the key changed.</param>
		/// <param name="key">The key that was changed.</param>
		public KeyStoreChangedEventArgs(int tenantId, KeyStoreChangeAction action, EmailAddress mailAddress, MailKeyReference key)
		{
			// Only the address is required; Key may be null.
			TenantId = tenantId;
			Action = action;
			// A null address is rejected because every change event must name the affected
			// mailbox.
			MailAddress = mailAddress ?? throw new ArgumentNullException(nameof(mailAddress));
			Key = key;
		}

		/// <summary>
		/// The tenant that was changed.
		/// </summary>
		public int TenantId { get; }

		/// <summary>
		/// Action the changed the certificates.
		/// </summary>
		public KeyStoreChangeAction Action { get; }

		/// <summary>
		/// Email address on which the key changed.
		/// </summary>
		public EmailAddress MailAddress { get; }

		/// <summary>
		/// The changed key.
		/// </summary>
		public MailKeyReference Key { get; }
	}
}
