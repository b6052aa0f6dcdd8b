using System;
using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents an archive connection to the d3 storage platform.
	/// </summary>
	[Serializable]
	public sealed class D3ArchiveConnectionConfigurationElement : ArchiveConnectionConfigurationElement
	{
		/// <summary>
		/// Gets or sets the path to store the files.
		/// </summary>
		[ConfigurationProperty("path")]
		public string Path
		{
			get { return (string)this["path"]; }
			set { this["path"] = value; }
		}

		/// <inheritdoc />
		public override string ConfigurationElementName => "d3Archive";
	}
}
