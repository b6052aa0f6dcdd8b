/*
 * Keyed collection of content-filter sets, read from child elements named "set" and keyed by each
 * set's Name. The type is marked obsolete as an error, so code that references it fails to
 * compile.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0", true)]
    [ConfigurationCollection(typeof(ContentFilterSetConfigurationElement), AddItemName = "set")]
    public class ContentFilterSetConfigurationElementCollection : ConfigurationElementCollection<ContentFilterSetConfigurationElement, string>
    {
        protected override object GetElementKey(ContentFilterSetConfigurationElement element)
        {
            // A null element throws here instead of producing a key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }
}
