using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a complete archive profile configuration. Profiles works on SMTP mails.
	/// </summary>
	[Serializable]
	public abstract class CompleteArchiveProfileConfigurationElement : SimpleArchiveProfileConfigurationElement
	{
		/// <summary>
		/// Gets or sets a value indicating whether attachments should be archived seperately.
		/// </summary>
		[ConfigurationProperty("archiveAttachmentsSeparately", DefaultValue = false)]
		public bool ArchiveAttachmentsSeparately
		{
			get
			{
				// Defaults to false, which keeps attachments inside the archived message.
				return (bool)this["archiveAttachmentsSeparately"];
			}
			set
			{
				this["archiveAttachmentsSeparately"] = value;
			}
		}

		/// <summary>
		/// Gets the property mappings.
		/// </summary>
		[ConfigurationProperty("propertyMapping")]
		public ArchivePropertyMappingConfigurationElementCollection PropertyMapping
		{
			get
			{
				return (ArchivePropertyMappingConfigurationElementCollection)this["propertyMapping"];
			}
		}
	}
}
