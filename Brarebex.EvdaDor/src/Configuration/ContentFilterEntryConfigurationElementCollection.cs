/*
 * Keyed collection of content-filter entries, read from child elements named "filter" and keyed by
 * each entry's Index.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0", false)]
    [ConfigurationCollection(typeof(ContentFilterEntryConfigurationElement), AddItemName = "filter")]
    public class ContentFilterEntryConfigurationElementCollection : ConfigurationElementCollection<ContentFilterEntryConfigurationElement, int>
    {
        protected override object GetElementKey(ContentFilterEntryConfigurationElement element)
        {
            // A null element throws here instead of producing a key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Index;
        }
    }
}
