/*
 * Holds several kinds of role connection in one collection. The concrete element type is chosen
 * from each child's element name, and entries are keyed by their Key. The static constructor
 * registers the name-to-type mapping before the collection is first used, so loading can resolve
 * every listed name.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(ServiceRoleConnectionConfigurationElement))]
    public sealed class RoleConnectionElementCollection : DynamicConfigurationElementCollection<RoleConnectionConfigurationElement, string>
    {
        /// <summary>
        /// One client certificate name applies to the whole collection rather than to each
        /// connection.
        /// </summary>
        [ConfigurationProperty("clientCertificateName")]
        public string ClientCertificateName
        {
            get => (string) this["clientCertificateName"];
            set => this["clientCertificateName"] = value;
        }

        static RoleConnectionElementCollection()
        {
            RegisterType<ServiceRoleConnectionConfigurationElement>("serviceRole");
            RegisterType<WebRoleConnectionConfigurationElement>("webRole");
            RegisterType<KeyManagementRoleConnectionConfigurationElement>("keyManagementRole");
            RegisterType<ExternalProcessManagerConnectionConfigurationElement>("externalProcessManager");
            RegisterType<ExchangeServiceConnectionConfigurationElement>("exchangeService");
            RegisterType<RecallServiceConnectionConfigurationElement>("recallService");
        }

        /// <summary>
        /// Two connections whose Key strings match map to the same entry. An example is two key
        /// management roles on one host.
        /// </summary>
        protected override object GetElementKey(RoleConnectionConfigurationElement configurationElement) => configurationElement.Key;
    }
}
