using Brarebex.Configuration;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// This configuration element describes a mapping of e-post postoffices. There you can see which domain are routed to which configured postoffice.
    /// This domains which are not listed will be routed by MX to the official e-post host.
    /// </summary>
    public sealed class EPostDomainMappingConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Domain of the e-post server postoffice
        /// </summary>
        [ConfigurationProperty("internalDomain")]
        public string InternalDomain
        {
            // Values are kept in the base element's property bag under the attribute names
            // declared above, so renaming a key breaks existing settings.
            get => (string)this["internalDomain"];
            set => this["internalDomain"] = value;
        }

        /// <summary>
        /// Hostname of the e-post server postoffice
        /// </summary>
        [ConfigurationProperty("hostname")]
        public string Hostname
        {
            get => (string)this["hostname"];
            set => this["hostname"] = value;
        }

        /// <summary>
        /// Port of the e-post server postoffice
        /// </summary>
        [ConfigurationProperty("port")]
        public int Port
        {
            get => (int)this["port"];
            set => this["port"] = value;
        }
    }

    /// <summary>
    /// This method define a simply list of e-post domain mappings.
    /// </summary>
    [UsedImplicitly]
    public sealed class EPostDomainMappingConfigurationElementCollection : ConfigurationElementCollection<EPostDomainMappingConfigurationElement, string>
    {
        /// <summary>
        /// This parameterless constructor is needed when the configuration system builds the
        /// collection from stored settings.
        /// </summary>
        public EPostDomainMappingConfigurationElementCollection()
        {
        }

        public EPostDomainMappingConfigurationElementCollection(IEnumerable<EPostDomainMappingConfigurationElement> items) : base(items)
        {
        }

        /// <inheritdoc />
        protected override object GetElementKey(EPostDomainMappingConfigurationElement element)
        {
            // Entries are keyed by internal domain, so each domain can map to only one postoffice
            // and a second entry for the same domain clashes with the first.
            return element.InternalDomain;
        }
    }
}
