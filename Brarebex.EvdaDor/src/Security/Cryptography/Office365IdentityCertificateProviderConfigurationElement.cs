namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a configuration element for the Office365 cloud identity
    /// certificate provider.
    /// </summary>
    public sealed class Office365IdentityCertificateProviderConfigurationElement : TlsCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public const string ElementName = "office365identification";

        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// The IRN of this provider.
        /// </summary>
        public override string Key => Name;

        /// <summary>
        /// Type of the keys this certificate provider uses
        /// </summary>
        public override KeyType KeyType => KeyType.TlsCertificate;

        /// <summary>
        /// Indicates whether the certificate provider may be used
        /// on EvdaDor Gateway instances
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;
    }
}
