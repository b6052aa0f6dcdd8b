/*
 * A collection of associated domains, written as domain items and keyed by domain name. It can
 * start empty or take an initial sequence through the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(MentanaClaimsoftAssociatedDomainConfigurationElement), AddItemName = "domain")]
    public sealed class MentanaClaimsoftAssociatedDomainConfigurationElementCollection : ConfigurationElementCollection<MentanaClaimsoftAssociatedDomainConfigurationElement, string>
    {
        public MentanaClaimsoftAssociatedDomainConfigurationElementCollection()
        {
        }

        public MentanaClaimsoftAssociatedDomainConfigurationElementCollection(IEnumerable<MentanaClaimsoftAssociatedDomainConfigurationElement> items) : base(items)
        {
        }

        protected override object GetElementKey(MentanaClaimsoftAssociatedDomainConfigurationElement element)
        {
            // Null elements are refused with ArgumentNullException, so a null element never
            // reaches the key lookup.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }
}
