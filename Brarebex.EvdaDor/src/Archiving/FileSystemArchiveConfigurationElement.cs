using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents an archive connection that stores emails in the file system.
	/// </summary>
	[Serializable]
	public sealed class FileSystemArchiveConfigurationElement : ArchiveConnectionConfigurationElement
	{
		/// <summary>
		/// Gets or sets the file system path to save the files into.
		/// </summary>
		[ConfigurationProperty("path")]
		public string Path
		{
			get { return (string)this["path"]; }
			set { this["path"] = value; }
		}

		/// <inheritdoc />
		public override string ConfigurationElementName => "fileSystem";
	}
}
