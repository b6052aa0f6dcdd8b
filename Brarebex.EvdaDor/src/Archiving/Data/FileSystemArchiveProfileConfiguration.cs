using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents a profile describing when to archive which email.
    /// </summary>
    public sealed class FileSystemArchiveProfileConfiguration : CompleteArchiveProfileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemArchiveProfileConfiguration"/> class.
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
        /// <param name="archiveFolder">
        /// The folder to archive the emails into.
        /// </param>
        /// <param name="retentionBehavior">
        /// Determines for how long the emails are to be archived and if the files can be overwritten.
        /// </param>
        /// <param name="retentionPeriodInMonths">
        /// Determines for many months the mails are to be archived.
        /// </param>
        /// <param name="inboundTriggers">
        /// Defines for which inbound events this profile will be triggered.
        /// </param>
        /// <param name="outboundTriggers">
        /// Defines for which outbound events this profile will be triggered.
        /// </param>
        [Newtonsoft.Json.JsonConstructor]
        public FileSystemArchiveProfileConfiguration(string name, IList<string> targets, ArchiveEmails archiveInboundEmails,
        ArchiveEmails archiveOutboundEmails, bool archiveAttachmentsSeparately, IList<PropertyMapping> propertyMappings,
        string archiveFolder, RetentionBehavior retentionBehavior, int retentionPeriodInMonths, bool isEnabled, ArchiveTriggers? inboundTriggers, ArchiveTriggers? outboundTriggers)
            : base(name, targets, archiveInboundEmails, archiveOutboundEmails, archiveAttachmentsSeparately, propertyMappings, isEnabled, inboundTriggers, outboundTriggers)
        {
            // These values are stored without validation, so RetentionPeriodInMonths can be zero
            // or negative, and ArchiveFolder can be null. The extra parameters sit between
            // propertyMappings and isEnabled, so JSON binding relies on their names, not their
            // positions. All three have public setters and can change after construction.
            ArchiveFolder = archiveFolder;
            RetentionBehavior = retentionBehavior;
            RetentionPeriodInMonths = retentionPeriodInMonths;
        }

        /// <summary>
        /// Gets or sets the folder to archive the emails into.
        /// </summary>
        public string ArchiveFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating how long emails are to be archived and if the files can be overwritten.
        /// </summary>
        public RetentionBehavior RetentionBehavior { get; set; }

        /// <summary>
        /// Gets or sets for how many months the emails are to be archived.
        /// </summary>
        public int RetentionPeriodInMonths { get; set; }
    }
}
