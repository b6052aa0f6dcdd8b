/*
 * Collects domain elements, written under the "domain" tag, keyed by each element's Name. Like the
 * element class, it is obsolete with the error flag, so any reference fails to compile.
 */
using System;
using System.Configuration;

namespace Brarebex.Configuration
  {

    [ConfigurationCollection
     (typeof (DomainAdministrativeAddressConfigurationElement), AddItemName = "domain")]
    [Obsolete ("Obsoleted in 14.0", true)]
    public sealed class AdministrativeAddressConfigurationElementCollection
           : ConfigurationElementCollection <DomainAdministrativeAddressConfigurationElement, string>
      {

        protected override object GetElementKey
                    (DomainAdministrativeAddressConfigurationElement element)
          {
            // A null element throws here instead of producing a key.
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            // The Name is the key that identifies each domain entry.
            return element.Name;
          }

      }

    // AdministrativeAddressConfigurationElementCollection

  }
