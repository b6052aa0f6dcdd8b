using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents a profile describing when to store which email in the legally compliant D3 storage platform.
    /// </summary>
    public sealed class D3ArchiveProfileConfiguration : CompleteArchiveProfileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="D3ArchiveProfileConfiguration"/> class.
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
        /// <param name="archiveAttachmentsSeparately">
        /// Determines if attachments are to be archived separately.
        /// </param>
        /// <param name="propertyMappings">
        /// The mapping of custom properties to metadata document properties.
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
        public D3ArchiveProfileConfiguration(string name, IList<string> targets, ArchiveEmails archiveInboundEmails,
        ArchiveEmails archiveOutboundEmails, bool archiveAttachmentsSeparately, IList<PropertyMapping> propertyMappings,
        bool isEnabled, ArchiveTriggers? inboundTriggers, ArchiveTriggers? outboundTriggers)
            : base(name, targets, archiveInboundEmails, archiveOutboundEmails, archiveAttachmentsSeparately, propertyMappings, isEnabled, inboundTriggers, outboundTriggers)
        {

        }
    }
}
