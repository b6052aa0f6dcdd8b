using System;
using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A <see cref="ConfigurationElement"/> that can be copied into a new, unattached instance of its
    /// own type, e.g. to hand settings from one configuration file to another.
    /// </summary>
    public abstract class ExportableConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the value of the property with the given name.
        /// </summary>
        /// <param name="name">The name of the configuration property.</param>
        protected new object this[string name]
        {
            get { return base[name]; }
            set { base[name] = value; }
        }

        /// <summary>
        /// Creates a deep copy of this element: a new instance of the same type holding its values,
        /// with exportable child elements and collections exported in turn.
        /// </summary>
        public ExportableConfigurationElement Export()
        {
            var result = (ExportableConfigurationElement)Activator.CreateInstance(GetType(), true);
            result.Import(this);
            return result;
        }

        /// <summary>
        /// Copies the property values of <paramref name="element"/> into this element.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="element"/> is <c>null</c>.</exception>
        public void Import(ExportableConfigurationElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            element.Properties.CopyTo(property => element[property], (property, value) => this[property] = value);
        }
    }
}
