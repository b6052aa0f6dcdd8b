using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a profile that archives emails into a folder of the file system.
	/// </summary>
	[Serializable]
	public sealed class FileSystemArchiveProfileConfigurationElement : CompleteArchiveProfileConfigurationElement
	{
		/// <summary>
		/// Gets or sets the folder to archive the emails into.
		/// </summary>
		[ConfigurationProperty("archiveFolder")]
		public string ArchiveFolder
		{
			get { return (string)this["archiveFolder"]; }
			set { this["archiveFolder"] = value; }
		}

		/// <summary>
		/// Gets or sets how long the emails are kept and whether their files may be overwritten.
		/// </summary>
		[ConfigurationProperty("retentionBehavior", DefaultValue = RetentionBehavior.Unlimited)]
		public RetentionBehavior RetentionBehavior
		{
			get { return (RetentionBehavior)this["retentionBehavior"]; }
			set { this["retentionBehavior"] = value; }
		}

		/// <summary>
		/// Gets or sets for how many months the emails are kept.
		/// </summary>
		[ConfigurationProperty("retentionPeriodInMonths", DefaultValue = 0)]
		public int RetentionPeriodInMonths
		{
			get { return (int)this["retentionPeriodInMonths"]; }
			set { this["retentionPeriodInMonths"] = value; }
		}

		/// <inheritdoc />
		public override string ConfigurationElementName => "fileSystemProfile";
	}
}
