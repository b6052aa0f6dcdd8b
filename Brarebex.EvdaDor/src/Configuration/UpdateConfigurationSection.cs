using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Configuration section for EvdaDor updates.
	/// </summary>
	public class UpdateConfigurationSection : ConfigurationSection
	{
		// ReSharper disable once InconsistentNaming
		private const string ConfigurationSectionName = "brarebex.evdador.udpates";

		/// <summary>
		/// Gets the update channel configuration.
		/// </summary>
		[ConfigurationProperty("channel")]
		public UpdateChannelConfigurationElement Channel
		{
			get
			{
				return (UpdateChannelConfigurationElement)this["channel"];
			}
		}

		/// <summary>
		/// Opens the configuration for reading.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to work on.</param>
		/// <returns>The configuration element.</returns>
		public static UpdateConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			// The section name is spelled "udpates"; existing files are stored under that
			// spelling, so correcting it stops existing settings from being found.
			return configurationManager.GetSection<UpdateConfigurationSection>(ConfigurationSectionName);
		}

		/// <summary>
		/// Creates the configuration section.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to work on.</param>
		/// <returns>The created configuration element.</returns>
		public static UpdateConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			UpdateConfigurationSection section = new UpdateConfigurationSection();
			// Registers a fresh section under the same fixed name that Open reads.
			configurationManager.CreateSection(ConfigurationSectionName, section);
			return section;
		}
	}
}
