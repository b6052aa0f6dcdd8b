using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	///    Defines the certificate management configuration section.
	/// </summary>
	public sealed class CertificateConfigurationSection : ConfigurationSection
	{
		/// <summary>
		///     Defines the tag under which the configuration is stored.
		/// </summary>
		public const string SectionName = "brarebex.evdador.certificatemanagement";

		/// <summary>
		///     Gets or sets the core security options.
		/// </summary>
		[ConfigurationProperty("security")]
		public CertificateSecurityConfigurationElement Security
		{
			get { return (CertificateSecurityConfigurationElement)this["security"]; }
			set { this["security"] = value; }
		}

		/// <summary>
		///     Loads the certificate configuration.
		/// </summary>
		/// <param name="configurationManager"></param>
		/// <returns></returns>
		public static CertificateConfigurationSection Open(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			// The section is looked up under the fixed SectionName, so Open and Create have to use
			// the same tag.
			return configurationManager.GetSection<CertificateConfigurationSection>(SectionName);
		}

		/// <summary>
		///     Creates and adds a new section to the configuration.
		/// </summary>
		/// <param name="configurationManager"></param>
		/// <returns></returns>
		public static CertificateConfigurationSection Create(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException("configurationManager");
			}

			CertificateConfigurationSection configuration = new CertificateConfigurationSection();
			// The new section is registered under SectionName before it is returned, so the caller
			// edits the instance held by the manager.
			configurationManager.CreateSection(SectionName, configuration);

			return configuration;
		}
	}
}
