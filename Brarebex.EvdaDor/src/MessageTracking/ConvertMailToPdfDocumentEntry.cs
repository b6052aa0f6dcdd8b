/*
 * Tracking entry for turning a mail into a PDF document. It holds the resulting mail action and
 * failure kind, or only an error.
 */
using System;
using Brarebex.EvdaDor.MailValidation;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public class ConvertMailToPdfDocumentEntry : ExtendableValidationEntry
	{
		public MailAction MailAction { get; }
		public MailToPdfConversionFailure Failure { get; }

		protected override OperationType OperationType => OperationType.ConvertMailToPdfDocument;

		[JsonConstructor]
		public ConvertMailToPdfDocumentEntry(MailAction mailAction, MailToPdfConversionFailure failure) : base(null)
		{
			MailAction = mailAction;
			Failure = failure;
		}

		/// <summary>
		/// This constructor leaves MailAction and Failure at their enum default values.
		/// </summary>
		public ConvertMailToPdfDocumentEntry(string error) : base(error)
		{
		}
	}
}
