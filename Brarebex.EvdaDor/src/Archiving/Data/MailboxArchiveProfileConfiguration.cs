using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents a profile describing when to archive which email.
    /// </summary>
    public sealed class MailboxArchiveProfileConfiguration : ArchiveProfileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailboxArchiveProfileConfiguration"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this profile.
        /// </param>
        /// <param name="targets">
        /// The configuration IDs of the targets to archive the mails to.
        /// </param>
        /// <param name="archiveInboundEmails">
        /// Which part of an inbound email to archive.
        /// </param>
        /// <param name="archiveOutboundEmails">
        /// Which part of an outbound email to archive.
        /// </param>
        /// <param name="mailAddress">
        /// Forward the email to this mail address.
        /// </param>
        /// <param name="isEnabled">
        /// Determines if the profile is enabled or not. A Disabled profile will never match a mail.
        /// </param>
        /// <param name="inboundTriggers">
        /// Defines for which inbound events this profile will be triggered.
        /// </param>
        /// <param name="outboundTriggers">
        /// Defines for which outbound events this profile will be triggered.
        /// </param>
        [Newtonsoft.Json.JsonConstructor]
        public MailboxArchiveProfileConfiguration(string name, IList<string> targets, ArchiveEmails archiveInboundEmails,
        ArchiveEmails archiveOutboundEmails, string mailAddress, bool isEnabled, ArchiveTriggers? inboundTriggers, ArchiveTriggers? outboundTriggers)
            : base(name, targets, archiveInboundEmails, archiveOutboundEmails, isEnabled, inboundTriggers, outboundTriggers)
        {
            // MailAddress is stored without any format check and may be null or empty. It has a
            // public setter, unlike the inherited properties.
            MailAddress = mailAddress;
        }

        /// <summary>
        /// Gets or sets the mail address to forward the email to.
        /// </summary>
        public string MailAddress { get; set; }
    }
}
