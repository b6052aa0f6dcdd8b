/*
 * Reads a legacy address filter, with its type and a read-only collection of matches. It
 * translates the legacy type into the current filter type.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class LegacyAddressFilterConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("type")]
        public LegacyAddressFilterType Type
        {
            get { return (LegacyAddressFilterType) this["type"]; }
            set { this["type"] = value; }
        }

        public AddressFilterType MigratedType
        {
            get
            {
                // Only LocalAddress and LocalDomain carry over by name. Every other legacy value,
                // including any unknown one, migrates to Any.
                switch (Type)
                {
                    case LegacyAddressFilterType.LocalAddress:
                        return AddressFilterType.LocalAddress;
                    case LegacyAddressFilterType.LocalDomain:
                        return AddressFilterType.LocalDomain;
                    default:
                        return AddressFilterType.Any;
                }
            }
        }

        [ConfigurationProperty("addresses")]
        public LegacyAdressFilterMatchCollection Addresses
        {
            get { return (LegacyAdressFilterMatchCollection) this["addresses"]; }
        }
    }
}
