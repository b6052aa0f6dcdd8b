using System;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.Legal
{
	/// <summary>
	/// Represents the configuration section for legally compliant mail related settings (De-Mail, etc.).
	/// </summary>
	public sealed class LegallyCompliantMailServiceConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// 	The section name used for configuration.
		/// </summary>
		private const string ConfigurationSectionName = "brarebex.evdador.legallyCompliantmailservice";

		/// <summary>
		/// Opens and loads the configuration section in the most suitable way.
		/// </summary>
		/// <returns>An instance of <see cref="LegallyCompliantMailServiceConfigurationSection"/>.</returns>
		/// <exception cref="ArgumentNullException">configuration is null.</exception>
		public static LegallyCompliantMailServiceConfigurationSection Open(IConfigurationManager configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			// The same section name is used by Create, so a created section is the one Open finds
			// later.
			return configuration.GetSection<LegallyCompliantMailServiceConfigurationSection>(ConfigurationSectionName);
		}

		/// <summary>
		/// Creates the default configuration values.
		/// </summary>
		/// <param name="configuration">The configuration loaded into memory.</param>
		/// <returns>An instance of <see cref="LegallyCompliantMailServiceConfigurationSection"/>.</returns>
		/// <exception cref="ArgumentNullException">configuration is null.</exception>
		public static LegallyCompliantMailServiceConfigurationSection Create(IConfigurationManager configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			var result = new LegallyCompliantMailServiceConfigurationSection();
			// The section is registered with the configuration before it is returned, so the
			// caller edits the registered instance.
			configuration.CreateSection(ConfigurationSectionName, result);
			return result;
		}

		/// <summary>
		/// Gets or sets a value to decide whether the service should be enabled.
		/// </summary>
		[ConfigurationProperty("isEnabled", DefaultValue = true)]
		public bool IsEnabled
		{
			get { return (bool) this["isEnabled"]; }
			set { this["isEnabled"] = value; }
		}

		/// <summary>
		/// Gets the available De-Mail domains.
		/// </summary>
		[System.Configuration.ConfigurationProperty("deMailDomains")]
		public DomainReferenceConfigurationElementCollection DeMailDomains
		{
			get { return (DomainReferenceConfigurationElementCollection)this["deMailDomains"]; }
		}

		/// <summary>
		/// Gets or sets a list of De-Mail domains that are allowed to use confirmations of retrieve.
		/// If empty, all domains are allowed to use confirmations of retrieve.
		/// </summary>
		[System.Configuration.ConfigurationProperty("domainsAllowedForConfirmationOfRetrieve")]
		public DomainReferenceConfigurationElementCollection DomainsAllowedForConfirmationOfRetrieve
		{
			// An empty collection means every De-Mail domain may use confirmations of retrieve,
			// not that none may.
			get { return (DomainReferenceConfigurationElementCollection)this["domainsAllowedForConfirmationOfRetrieve"]; }
			set
			{
				this["domainsAllowedForConfirmationOfRetrieve"] = value;
			}
		}
	}
}
