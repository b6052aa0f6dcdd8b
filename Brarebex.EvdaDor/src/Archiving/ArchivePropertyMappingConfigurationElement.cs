using System.Configuration;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents a configuration object for a property mapping of archive to gateway role properties.
	/// </summary>
	public sealed class ArchivePropertyMappingConfigurationElement : Brarebex.Configuration.ExportableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the gateway role property.
		/// </summary>
		[ConfigurationProperty("gatewayRoleProperty")]
		public string GatewayRoleProperty
		{
			get
			{
				return (string)this["gatewayRoleProperty"];
			}
			set
			{
				this["gatewayRoleProperty"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the archive property.
		/// </summary>
		[ConfigurationProperty("archiveProperty")]
		public string ArchiveProperty
		{
			get
			{
				return (string)this["archiveProperty"];
			}
			set
			{
				this["archiveProperty"] = value;
			}
		}
	}
}
