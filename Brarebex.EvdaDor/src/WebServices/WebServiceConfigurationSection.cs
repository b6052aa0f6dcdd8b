using System;
using System.Configuration;

using Brarebex.Configuration;

using IConfigurationManager = Brarebex.Configuration.IConfigurationManager;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents the configuration section of the EvdaDor web services.
	/// </summary>
	public class WebServiceConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// OpenOrCreate reads and registers the section under this name, and sets it to the same
		/// value before every lookup.
		/// </summary>
		private static String ConfigurationSectionName = "brarebex.evdador.webservices";

		/// <summary>
		/// Gets or sets the port on which the web services should be available.
		/// </summary>
		[ConfigurationProperty("port", DefaultValue = 6060, IsRequired = false)]
		public int Port
		{
			// Without a port attribute, the getter returns the declared default of 6060.
			get { return (int)this["port"]; }
			set { this["port"] = value; }
		}

		/// <summary>
		/// Gets or sets the hex string of the thumbprint of the certificate that the web service should use.
		/// </summary>
		[ConfigurationProperty("serverCertificateThumbprint", IsRequired = false)]
		public string ServerCertificateThumbprint
		{
			get { return (string)this["serverCertificateThumbprint"]; }
			set { this["serverCertificateThumbprint"] = value; }
		}

		/// <summary>
		/// Gets or sets the name of the certificate that the web service should use. Deprecated, but retained for migration purposes.
		/// </summary>
		[ConfigurationProperty("serverCertificateName", IsRequired = false)]
		[Obsolete("Use the ServerCertificateThumbprint property instead. This property is retained for migration purposes only.")]
		public string ServerCertificateName
		{
			get { return (string)this["serverCertificateName"]; }
			set { this["serverCertificateName"] = value; }
		}

		/// <summary>
		/// Gets the web service static bearer admin token.
		/// </summary>
		[ConfigurationProperty("bearerAdminToken", IsRequired = false)]
		public WebServiceBearerAdminTokenConfigurationElement BearerAdminToken
		{
			// This property has no setter, so callers change the attributes of the nested element
			// instead of replacing it.
			get { return (WebServiceBearerAdminTokenConfigurationElement)this["bearerAdminToken"]; }
		}

		/// <summary>
		/// Gets the permitted client certificates.
		/// </summary>
		[ConfigurationProperty("permittedClientCertificates")]
		public PermittedClientCertificateElementCollection PermittedClientCertificates
		{
			// Also read-only: entries are added to or removed from this collection rather than
			// replacing it. Entries are identified by the combined, upper-cased subject and
			// thumbprint.
			get { return (PermittedClientCertificateElementCollection)this["permittedClientCertificates"]; }
		}

		/// <summary>
		/// Gets the <see cref="WebServiceConfigurationSection"/> from the <see cref="IConfigurationManager"/>.
		/// If a section with the name <see cref="ConfigurationSectionName"/> but of a different type
		/// exists, null is returned.
		/// If no section exists, a new is created and registered.
		/// </summary>
		/// <param name="configurationManager">The configuration manager to use.</param>
		/// <exception cref="ArgumentNullException">
		/// if <paramref name="configurationManager"/> is null.
		/// </exception>
		/// <returns>The <see cref="WebServiceConfigurationSection"/> from the <paramref name="configurationManager"/>.</returns>
		public static WebServiceConfigurationSection OpenOrCreate(IConfigurationManager configurationManager)
		{
			if (configurationManager == null)
			{
				throw new ArgumentNullException(nameof(configurationManager));
			}

			ConfigurationSectionName = "brarebex.evdador.webservices";


			// A null result leads to a new section with default values, registered with the
			// manager before it is returned. Unlike the identity section, no properties are
			// preset.
			WebServiceConfigurationSection section = configurationManager.GetSection<WebServiceConfigurationSection>(ConfigurationSectionName);
			if (section == null)
			{
				section = new WebServiceConfigurationSection();
				configurationManager.CreateSection(ConfigurationSectionName, section);
			}
			return section;
		}
	}
}
