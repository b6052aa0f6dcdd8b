using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents a profile describing when to archive which email in a complete, write-only archive.
    /// </summary>
    public abstract class CompleteArchiveProfileConfiguration : ArchiveProfileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompleteArchiveProfileConfiguration"/> class.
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
        protected CompleteArchiveProfileConfiguration(string name, IList<string> targets, ArchiveEmails archiveInboundEmails,
        ArchiveEmails archiveOutboundEmails, bool archiveAttachmentsSeparately, IList<PropertyMapping> propertyMappings,
        bool isEnabled, ArchiveTriggers? inboundTriggers, ArchiveTriggers? outboundTriggers)
            : base(name, targets, archiveInboundEmails, archiveOutboundEmails, isEnabled, inboundTriggers, outboundTriggers)
        {
            // Unlike the base properties, these two have public setters, so they can change after
            // deserialization. PropertyMappings is kept by reference and may be null. The
            // constructor's parameter order differs from the base one: the two extra values come
            // before isEnabled, and every derived constructor must pass them through in that
            // order.
            ArchiveAttachmentsSeparately = archiveAttachmentsSeparately;
            PropertyMappings = propertyMappings;
        }

        /// <summary>
        /// Gets or sets a value indicating whether attachments are to be archived separately.
        /// </summary>
        public bool ArchiveAttachmentsSeparately { get; set; }

        /// <summary>
        /// Gets or sets the mapping of custom properties to metadata document properties.
        /// </summary>
        public IList<PropertyMapping> PropertyMappings { get; set; }
    }
}
