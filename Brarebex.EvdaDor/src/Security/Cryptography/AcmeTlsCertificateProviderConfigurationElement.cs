/*
 * Configuration element for an ACME TLS certificate provider, registered under "acme", reporting
 * TlsCertificate keys and gateway-role support, with a login token converted through
 * DpapiProtectedStringConverter when configuration reads or writes it.
 */
using System.ComponentModel;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    public sealed class AcmeTlsCertificateProviderConfigurationElement : TlsCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Element name used in the configuration file
        /// </summary>
        public const string ElementName = "acme";

        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Same as the base Key, so entries sharing a Name share a collection key.
        /// </summary>
        public override string Key => Name;

        public override KeyType KeyType => KeyType.TlsCertificate;

        /// <summary>
        /// The Token to authenticate at the api
        /// </summary>
        [ConfigurationProperty("loginToken")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string LoginToken
        {
            get => (string)this["loginToken"];
            set => this["loginToken"] = value;
        }

        public override bool IsSupportedOnGatewayRole => true;
    }
}
