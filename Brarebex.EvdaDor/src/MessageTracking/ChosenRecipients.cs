/*
 * Holds the To, Cc and Bcc recipient lists of a message as three separate sequences.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Brarebex.Net;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	public class ChosenRecipients
	{
		public IEnumerable<EmailAddress> ToRecipients { get; }
		public IEnumerable<EmailAddress> CCRecipients { get; }
		public IEnumerable<EmailAddress> BccRecipients { get; }

		[JsonConstructor]
		[Browsable(false)]
		public ChosenRecipients(IEnumerable<EmailAddress> toRecipients, IEnumerable<EmailAddress> ccRecipients, IEnumerable<EmailAddress> bccRecipients)
		{
			// Each sequence is copied into an array, so later changes to the source are not seen.
			// A null for any of the three throws, but empty lists are accepted.
			ToRecipients = toRecipients?.ToArray() ?? throw new System.ArgumentNullException(nameof(toRecipients));
			CCRecipients = ccRecipients?.ToArray() ?? throw new System.ArgumentNullException(nameof(ccRecipients));
			BccRecipients = bccRecipients?.ToArray() ?? throw new System.ArgumentNullException(nameof(bccRecipients));
		}
	}
}
