/*
 * Holds the configured SMTP dispatchers and keeps them to one routing method. The static
 * constructor registers the element types the collection can create, GetElementKey keys each entry
 * by its GetKey result, RoutingMethod reads the method from the type of the first entry, and
 * BaseAdd consults RoutingMethod before every add, so whatever is added first fixes which entries
 * may follow.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Konfigurations-Element-Auflistung für das Versand-Modul
    /// </summary>
    public sealed class DispatcherConfigurationElementCollection : DynamicConfigurationElementCollection<SecurableSmtpDispatcherConfigurationElement, string>
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="DispatcherConfigurationElementCollection"/> Klasse.
        /// </summary>
        /// <param name="items">Enthaltene Elemente</param>
        public DispatcherConfigurationElementCollection(IEnumerable<SecurableSmtpDispatcherConfigurationElement> items)
            : base(items)
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="DispatcherConfigurationElementCollection"/> Klasse.
        /// </summary>
        public DispatcherConfigurationElementCollection()
        {
        }

        static DispatcherConfigurationElementCollection()
        {
            RegisterType<SmarthostDispatcherConfigurationElement>("smartHostDispatcher");
            RegisterType<DnsSmtpDispatcherConfigurationElement>(DnsSmtpDispatcherConfigurationElement.ElementName);
        }

        protected override object GetElementKey(SecurableSmtpDispatcherConfigurationElement element)
        {
            // With the inherited GetKey this is the element name, e.g. dnsDispatcher for a DNS
            // dispatcher.
            return element.GetKey();
        }

        public RoutingMethod RoutingMethod
        {
            get
            {
                // None for an empty collection; a first entry that is neither a DNS nor a
                // smarthost dispatcher throws instead of yielding a method.
                var firstElement = this.FirstOrDefault();

                if(firstElement == null)
                {
                    return RoutingMethod.None;
                }
                if (firstElement is DnsSmtpDispatcherConfigurationElement)
                {
                    return RoutingMethod.Dns;
                }
                if (firstElement is SmarthostDispatcherConfigurationElement)
                {
                    return RoutingMethod.Smarthost;
                }
                throw new System.InvalidOperationException("The dispatchertype " + firstElement.GetType().FullName + " is not valid.");
            }
        }

        protected override void BaseAdd(ConfigurationElement element)
        {
            // An empty collection accepts any element; after that only smarthost entries may join
            // a smarthost collection. A DNS entry therefore stays alone: once one is present every
            // further add throws, and a smarthost collection rejects a DNS element.
            if (RoutingMethod == RoutingMethod.None || (RoutingMethod == RoutingMethod.Smarthost && element is SmarthostDispatcherConfigurationElement))
            {
                base.BaseAdd(element);
            }
            else
            {
                throw new System.InvalidOperationException("Cannot add the element to the dispatcher collection.");
            }
        }
    }
}
