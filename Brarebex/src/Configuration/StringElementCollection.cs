using System;
using System.Configuration;

namespace Brarebex.Configuration
{
#pragma warning disable CA1034 // verschachtelte Typen werden nicht angezeigt

    /// <summary>
    /// Provides a <see cref="ConfigurationElementCollection{TConfigurationElement, TElement}"/> which stores strings in <see cref="StringConfigurationElement"/>s. 
    /// </summary>
    [ConfigurationCollection(typeof(StringConfigurationElement))]
    public sealed class StringElementCollection : ConfigurationElementCollection<StringConfigurationElement, String>
    {
        /// <summary>
        /// Retrieves the key for <see cref="StringConfigurationElement.Value"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        protected override object GetElementKey(StringConfigurationElement element)
        {
            // A null element has no key, so it is rejected here instead of being given a null key.
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            // The string itself is the key, so two elements with the same value count as the same
            // entry in this collection.
            return element.Value;
        }
    }

#pragma warning restore CA1034 // verschachtelte Typen werden nicht angezeigt
}
