/*
 * Anti-spam tracking entry for a sender found on the CSA whitelist, with the sender name, homepage
 * and complaint address.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public class CsaWhitelistValidationEntry : AntiSpamValidationEntry
	{
		[JsonConstructor]
		[Browsable(false)]
		public CsaWhitelistValidationEntry(string senderName, string homepage, string complaintEmail) : base(null)
		{
			// Null arguments become empty strings, so all three properties are non-null.
			SenderName = senderName ?? string.Empty;
			Homepage = homepage ?? string.Empty;
			ComplaintEmail = complaintEmail ?? string.Empty;
		}

		public string SenderName { get; }
		public string Homepage { get; }
		public string ComplaintEmail { get; }

		protected override OperationType OperationType => OperationType.CsaWhitelist;

	}
}
