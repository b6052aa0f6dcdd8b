using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Represents a configuration element that contains infomation about the system.web machine keys setting
	/// </summary>
	public sealed class WebPortalMachineKeysConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets the guid of the machine
		/// </summary>
		[ConfigurationProperty("id")]
		public string Id
		{
			get
			{
				return (string)this["id"];
			}
			set
			{
				this["id"] = value;
			}
		}

		/// <summary>
		/// Gets or sets a flag that indicates if the machine setting was changed by the configuration wizard or the service. 
		/// If this flag is not set we assume that an administrator changed the file by hand and will not apply changes.
		/// </summary>
		[ConfigurationProperty("customMachineKeyIsSet")]
		public bool CustomMachineKeyIsSet
		{
			get
			{
				// If false, the machine key settings are treated as changed by hand and are left
				// untouched.
				return (bool)this["customMachineKeyIsSet"];
			}
			set
			{
				this["customMachineKeyIsSet"] = value;
			}
		}
	}
}
