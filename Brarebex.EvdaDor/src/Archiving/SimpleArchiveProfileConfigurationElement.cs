using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents an archive profile configuration: when to archive which email, and to which targets.
	/// </summary>
	[Serializable]
	public abstract class SimpleArchiveProfileConfigurationElement : SerializableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the name of the profile.
		/// </summary>
		[ConfigurationProperty("name", IsKey = true)]
		public string Name
		{
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the profile is enabled.
		/// </summary>
		[ConfigurationProperty("isEnabled", DefaultValue = true)]
		public bool IsEnabled
		{
			get { return (bool)this["isEnabled"]; }
			set { this["isEnabled"] = value; }
		}

		/// <summary>
		/// Gets the targets the profile archives to.
		/// </summary>
		[ConfigurationProperty("targets")]
		public ArchiveTargetConfigurationElementCollection Targets
		{
			get { return (ArchiveTargetConfigurationElementCollection)this["targets"]; }
		}

		/// <summary>
		/// Gets or sets which part of an inbound email to archive.
		/// </summary>
		[ConfigurationProperty("archiveInboundEmails", DefaultValue = ArchiveEmails.None)]
		public ArchiveEmails ArchiveInboundEmails
		{
			get { return (ArchiveEmails)this["archiveInboundEmails"]; }
			set { this["archiveInboundEmails"] = value; }
		}

		/// <summary>
		/// Gets or sets which part of an outbound email to archive.
		/// </summary>
		[ConfigurationProperty("archiveOutboundEmails", DefaultValue = ArchiveEmails.None)]
		public ArchiveEmails ArchiveOutboundEmails
		{
			get { return (ArchiveEmails)this["archiveOutboundEmails"]; }
			set { this["archiveOutboundEmails"] = value; }
		}

		/// <summary>
		/// Gets or sets the events on which an inbound email is archived.
		/// </summary>
		[ConfigurationProperty("inboundTriggers")]
		public ArchiveTriggers? InboundTriggers
		{
			get { return (ArchiveTriggers?)this["inboundTriggers"]; }
			set { this["inboundTriggers"] = value; }
		}

		/// <summary>
		/// Gets or sets the events on which an outbound email is archived.
		/// </summary>
		[ConfigurationProperty("outboundTriggers")]
		public ArchiveTriggers? OutboundTriggers
		{
			get { return (ArchiveTriggers?)this["outboundTriggers"]; }
			set { this["outboundTriggers"] = value; }
		}
	}
}
