/*
 * Holds the outbound dispatcher configuration, with each element keyed by its runtime type, and is
 * used through Configuration as a single-slot holder. The static constructor registers the three
 * dispatcher element types under their configuration names before any instance exists. Reading
 * Configuration returns the first element or null, and assigning a different value clears the
 * collection, adds the value and raises DispatcherConfigurationChanged.
 */
using System;
using System.Configuration;
using System.Linq;
using InfiniTec;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Describes the outbound mail dispatching mechanism.
    /// </summary>
    public sealed class SmtpDispatcherSelectionConfigurationElement : DynamicConfigurationElementCollection<SmtpDispatcherConfigurationElement, Type>
    {
        /// <summary>
        /// Raised when the dispatching configuration changed.
        /// </summary>
        [field:NonSerialized]
        public event EventHandler DispatcherConfigurationChanged;

        /// <summary>
        /// Initializes the <see cref="SmtpDispatcherSelectionConfigurationElement"/> class.
        /// </summary>
        static SmtpDispatcherSelectionConfigurationElement()
        {
            RegisterType<SmarthostDispatcherConfigurationElement>("smartHostDispatcher");
            RegisterType<QueuedSmtpDispatcherConfigurationElement>("queuedDispatcher");
            RegisterType<NullDispatcherConfigurationElement>("nullDispatcher");
        }

        /// <summary>
        /// Gets or sets the configuration of the <see cref="SmtpDispatcherConfigurationElement"/>.
        /// </summary>
        public SmtpDispatcherConfigurationElement Configuration
        {
            get => this.FirstOrDefault();
            set
            {
                // An equal value returns early, so assigning the same dispatcher again neither
                // clears the collection nor raises the event.
                if (Equals(value, Configuration))
                {
                    return;
                }
                Clear();
                // Assigning null after a dispatcher was set leaves the collection empty and still
                // raises the event.
                if (value != null)
                {
                    Add(value);
                }
                DispatcherConfigurationChanged.Raise(this);
            }
        }

        protected override object GetElementKey(SmtpDispatcherConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Because the key is the type, two dispatchers of the same element type would share
            // one key.
            return element.GetType();
        }
    }
}
