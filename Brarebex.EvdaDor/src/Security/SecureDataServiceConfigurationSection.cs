using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Configuration section of the secure data service. Its encryption settings hold the protected
	/// service password.
	/// </summary>
	public sealed class SecureDataServiceConfigurationSection : ConfigurationSection
	{
		#region Constants
		/// <summary>
		/// Open and Create both use this name, so renaming it leaves existing configuration files
		/// unreadable.
		/// </summary>
		private const string ConfigurationSectionName = "brarebex.evdador.security.securedataservice";
		#endregion

		#region Static methods to get an instance of the configuration section
		/// <summary>
		/// Öffnet das SecureDataService Configurationsection.
		/// </summary>
		/// <param name="configurationManager">Der Configurationmanager für den Zugriff.</param>
		/// <returns>Eine neue Instanz des SecureDataService Configurationssection</returns>
		public static SecureDataServiceConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException(nameof(configurationManager));
			}

			// Whether a missing section returns null depends on the configuration manager passed
			// in.
			return configurationManager.GetSection<SecureDataServiceConfigurationSection>(ConfigurationSectionName);
		}

		/// <summary>
		/// Erstellt eine neue Instanz des SecureDataService Configurationsection
		/// </summary>
		/// <param name="configurationManager">Der Configurationmanager für den Zugriff.</param>
		/// <returns>Eine neue Instanz des SecureDataService Configurationssection</returns>
		public static SecureDataServiceConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException(nameof(configurationManager));
			}

			// The section is registered with the manager before it is returned, so changes to it
			// can be saved under the section name.
			var result = new SecureDataServiceConfigurationSection();
			configurationManager.CreateSection(ConfigurationSectionName, result);
			return result;
		}
		#endregion

		[ConfigurationProperty("encryptionSettings")]
		public EncryptionSettingsConfigurationElement EncryptionSettings
		{
			get { return (EncryptionSettingsConfigurationElement)(this["encryptionSettings"]); }
			set { this["encryptionSettings"] = value; }
		}
	}
}
