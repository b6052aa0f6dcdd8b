/*
 * Holds the configured certificate providers, mapping XML element names to concrete element
 * subclasses so the dynamic base collection can create the right type for each entry; each entry
 * is identified by its Key.
 */
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Collection of configured certificate providers
    /// </summary>
    public sealed class CertificateProviderConfigurationElementCollection : DynamicConfigurationElementCollection<CertificateProviderConfigurationElement, string>
    {
        /// <summary>
        /// Runs once before the type is first used, so every element name is registered before any
        /// configuration is read into the collection.
        /// </summary>
        static CertificateProviderConfigurationElementCollection()
        {
            RegisterType<SwissSignCertificateProviderConfigurationElement>("swissSign");
            RegisterType<DigiCertCertificateProviderConfigurationElement>(DigiCertCertificateProviderConfigurationElement.ElementName);
            RegisterType<DTrustCertificateProviderConfigurationElement>(DTrustCertificateProviderConfigurationElement.ElementName);
            RegisterType<GlobalSignCertificateProviderConfigurationElement>("globalSign");
            RegisterType<GlobalSignAtlasCertificateProviderConfigurationElement>("globalSignAtlas");
            RegisterType<SectigoCertificateProviderConfigurationElement>("sectigo");
            RegisterType<PgpKeyCertificateProviderConfigurationElement>("pgpKeyProvider");
            RegisterType<WindowsCAProviderConfigurationElement>("windowsCAProvider");
            RegisterType<Office365IdentityCertificateProviderConfigurationElement>("office365identification");
            // Using the class constant keeps the registered name equal to the
            // ConfigurationElementName that the element reports.
            RegisterType<AcmeTlsCertificateProviderConfigurationElement>(AcmeTlsCertificateProviderConfigurationElement.ElementName);
            RegisterType<DfnCertificateProviderConfigurationElement>(DfnCertificateProviderConfigurationElement.ElementName);
            RegisterType<SslPlusCertificateProviderConfigurationElement>(SslPlusCertificateProviderConfigurationElement.ElementName);
        }

        /// <summary>
        /// Overridden method to get the key of the given element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override object GetElementKey(CertificateProviderConfigurationElement element)
        {
            // Key defaults to Name, so providers of different types can collide: an acme entry and
            // a digiCert entry, both named "main", both yield the key "main".
            return element.Key;
        }
    }
}
