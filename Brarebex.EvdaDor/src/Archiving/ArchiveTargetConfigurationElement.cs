using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a configuration element for a target matcher for an archive profile.
	/// </summary>
	public sealed class ArchiveTargetConfigurationElement : Brarebex.Configuration.ExportableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the target pattern.
		/// </summary>
		[ConfigurationProperty("match")]
		public string Match
		{
			get
			{
				return (string)this["match"];
			}
			set
			{
				this["match"] = value;
			}
		}
	}
}
