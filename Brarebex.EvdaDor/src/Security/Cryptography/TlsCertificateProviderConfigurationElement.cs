namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Encapsulates the configuration of a TLS provider, which issues certificated with the encryption key type TLS.
    /// </summary>
    public abstract class TlsCertificateProviderConfigurationElement : CertificateProviderConfigurationElement
    {
        /// <summary>
        /// Erstellt ein neues Objekt vom Typ TlsCertificateProviderConfigurationElement.
        /// </summary>
        protected TlsCertificateProviderConfigurationElement()
        {
        }
    }
}
