/*
 * Holds optional URL protection choices for trusted and untrusted emails. Every property is
 * nullable, so an unset value can be told apart from an explicit choice. Json.NET builds instances
 * through the nine-argument constructor, which also accepts boolean trustedMails and
 * untrustedMails values and maps them onto the UrlProtectionType properties.
 */
using System.Diagnostics.CodeAnalysis;

using Newtonsoft.Json;

using Brarebex.EvdaDor.Legal;

namespace Brarebex.EvdaDor.WebServices
{
	public class UrlProtectionSettings
	{
		public UrlProtectionType? TrustedEmails { get; set; }

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "DE-Mail")]
		public UrlProtectionType? UntrustedEmails { get; set; }

		public bool? LinkTracking { get; set; }

		public bool? RewriteUrlsInAttachmentsTrustedMails { get; set; }

		public bool? RewriteHostnamesTrustedMails { get; set; }

		public bool? RewriteUrlsInAttachmentsUntrustedMails { get; set; }

		public bool? RewriteHostnamesUntrustedMails { get; set; }

		/// <summary>
		/// Leaves every setting null.
		/// </summary>
		public UrlProtectionSettings()
		{
		}

		/// <summary>
		/// Chains to the seven-argument constructor first, so the boolean arguments below override
		/// trustedEmails and untrustedEmails whenever they are not null.
		/// </summary>
		[JsonConstructor]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "DE-Mail")]
		public UrlProtectionSettings(UrlProtectionType? trustedEmails, UrlProtectionType? untrustedEmails, bool? linkTracking, bool? rewriteUrlsInAttachmentsTrustedMails, bool? rewriteHostnamesTrustedMails, bool? rewriteUrlsInAttachmentsUntrustedMails, bool? rewriteHostnamesUntrustedMails, bool? trustedMails, bool? untrustedMails) : this(trustedEmails, untrustedEmails, linkTracking, rewriteUrlsInAttachmentsTrustedMails, rewriteHostnamesTrustedMails, rewriteUrlsInAttachmentsUntrustedMails, rewriteHostnamesUntrustedMails)
		{
			if (trustedMails != null)
			{
				// Example: trustedMails true gives Always, false gives Never, and null keeps
				// whatever trustedEmails supplied.
				TrustedEmails = trustedMails.GetValueOrDefault() ? UrlProtectionType.Always : UrlProtectionType.Never;
			}
			if (untrustedMails != null)
			{
				UntrustedEmails = untrustedMails.GetValueOrDefault() ? UrlProtectionType.Always : UrlProtectionType.Never;
			}
		}

		/// <summary>
		/// Copies each argument as given, nulls included, without validation.
		/// </summary>
		public UrlProtectionSettings(UrlProtectionType? trustedEmails, UrlProtectionType? untrustedEmails, bool? linkTracking, bool? rewriteUrlsInAttachmentsTrustedMails, bool? rewriteHostnamesTrustedMails, bool? rewriteUrlsInAttachmentsUntrustedMails, bool? rewriteHostnamesUntrustedMails)
		{
			this.TrustedEmails = trustedEmails;
			this.UntrustedEmails = untrustedEmails;
			this.LinkTracking = linkTracking;
			this.RewriteUrlsInAttachmentsTrustedMails = rewriteUrlsInAttachmentsTrustedMails;
			this.RewriteHostnamesTrustedMails = rewriteHostnamesTrustedMails;
			this.RewriteUrlsInAttachmentsUntrustedMails = rewriteUrlsInAttachmentsUntrustedMails;
			this.RewriteHostnamesUntrustedMails = rewriteHostnamesUntrustedMails;
		}
	}
}
