using System.Collections.Generic;

using Brarebex.EvdaDor.Serialization;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents a profile describing when to archive which email.
    /// </summary>
    [JsonTypeInformation]
    public abstract class ArchiveProfileConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveProfileConfiguration"/> class.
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
        /// <param name="isEnabled">
        /// Determines if the profile is enabled or not. A Disabled profile will never match a mail.
        /// </param>
        /// <param name="inboundTriggers">
        /// Defines for which inbound events this profile will be triggered.
        /// </param>
        /// <param name="outboundTriggers">
        /// Defines for which outbound events this profile will be triggered.
        /// </param>
        [JsonConstructor]
        protected ArchiveProfileConfiguration(string name, IList<string> targets, ArchiveEmails archiveInboundEmails,
        ArchiveEmails archiveOutboundEmails, bool isEnabled, ArchiveTriggers? inboundTriggers, ArchiveTriggers? outboundTriggers)
        {
            // All values are stored as given, with no validation. Targets may be null or empty,
            // and the trigger values may be null; this type attaches no meaning to a null trigger,
            // so callers decide how a missing trigger is handled. Parameter names must keep
            // matching the JSON property names, or Newtonsoft.Json will pass default values for
            // the renamed ones. IsEnabled is only stored here; nothing in this type skips matching
            // when it is false.
            Name = name;
            Targets = targets;
            ArchiveInboundEmails = archiveInboundEmails;
            ArchiveOutboundEmails = archiveOutboundEmails;
            IsEnabled = isEnabled;
            InboundTriggers = inboundTriggers;
            OutboundTriggers = outboundTriggers;
        }

        /// <summary>
        /// Gets the name of this profile.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the configuration IDs of the targets to archive the mails to.
        /// </summary>
        public IList<string> Targets { get; }

        /// <summary>
        /// Gets which part of an inbound email to archive.
        /// </summary>
        public ArchiveEmails ArchiveInboundEmails { get; }

        /// <summary>
        /// Gets which part of an outbound email to archive.
        /// </summary>
        public ArchiveEmails ArchiveOutboundEmails { get; }

        /// <summary>
        /// Gets a value indicating whether this profile is enabled and will match a mail.
        /// </summary>
        public bool IsEnabled { get; }

        /// <summary>
        /// Gets the triggers condition for an inbound mail.
        /// </summary>
        public ArchiveTriggers? InboundTriggers { get; }

        /// <summary>
        /// Gets the triggers condition for an outbound mail.
        /// </summary>
        public ArchiveTriggers? OutboundTriggers { get; }
    }
}
