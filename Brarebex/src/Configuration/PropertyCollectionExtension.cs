using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace Brarebex.Configuration
{
    /// <summary>
    /// Provides extension methods for <see cref="ConfigurationPropertyCollection"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Style", "CA1034:NestedTypesShouldNotBeVisible")]
    public static class PropertyCollectionExtension
    {
        /// <summary>
        /// Copies the <paramref name="sourceProperties"/> to another instance.
        /// </summary>
        /// <param name="sourceProperties">The source properties.</param>
        /// <param name="getter">The function to get the values for the newley created properties.</param>
        /// <param name="setter">The action to set the new values.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the <paramref name="sourceProperties"/>, <paramref name="getter"/> or <paramref name="setter"/> is <c>null</c>.
        /// </exception>
        public static void CopyTo
        (
            this ConfigurationPropertyCollection sourceProperties,
            Func<ConfigurationProperty, Object> getter,
            Action<ConfigurationProperty, Object> setter
        )
        {
            if (sourceProperties == null)
                throw new ArgumentNullException(nameof(sourceProperties));
            if (getter == null)
                throw new ArgumentNullException(nameof(getter));
            if (setter == null)
                throw new ArgumentNullException(nameof(setter));

            // Each property is read once through the getter and written once through the setter,
            // so both must address the same property set, keyed by the ConfigurationProperty from
            // the source.
            foreach (ConfigurationProperty property in sourceProperties)
            {
                var value = getter(property);

                // Exportable elements and collections are replaced by their exported form rather
                // than passed on as the same instance; all other values go to the setter
                // unchanged, including null.
                if (value is ExportableConfigurationElement exportableElement)
                    setter(property, exportableElement.Export());
                else if (value is IExportableConfigurationElementCollection exportableElementCollection)
                    setter(property, exportableElementCollection.Export());
                else
                    setter(property, value);
            }
        }
    }
}
