using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Configuration section for EvdaDor text message services.
	/// </summary>
	public class TextMessageServiceConfigurationSection : ConfigurationSection
	{
		// ReSharper disable once InconsistentNaming
		private const string ConfigurationSectionName = "brarebex.evdador.textMessaging";

		/// <summary>
		/// Gets the provider elements for text messages.
		/// </summary>
		[ConfigurationProperty("profiles")]
		public TextMessageProviderConfigurationElementCollection Providers
		{
			get
			{
				return (TextMessageProviderConfigurationElementCollection)this["profiles"];
			}
		}

		/// <summary>
		/// Opens the configuration for reading.
		/// </summary>
		/// <param name="configuration">The configuration manager to work on.</param>
		/// <returns>The configuration element.</returns>
		public static TextMessageServiceConfigurationSection Open(IConfigurationManager configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// The section name is private to this class, so every access to the section goes
			// through Open or Create.
			return configuration.GetSection<TextMessageServiceConfigurationSection>(TextMessageServiceConfigurationSection.ConfigurationSectionName);
		}

		/// <summary>
		/// Creates the configuration section.
		/// </summary>
		/// <param name="configuration">The configuration manager to work on.</param>
		/// <returns>The created configuration element.</returns>
		public static TextMessageServiceConfigurationSection Create(IConfigurationManager configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// Create registers a new section under the fixed name; Open is the way to read an
			// existing one.
			TextMessageServiceConfigurationSection section = new TextMessageServiceConfigurationSection();
			configuration.CreateSection(TextMessageServiceConfigurationSection.ConfigurationSectionName, section);
			return section;
		}
	}
}
