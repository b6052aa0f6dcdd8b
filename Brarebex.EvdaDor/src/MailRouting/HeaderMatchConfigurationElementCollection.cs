/*
 * Collection of header conditions added as match items, with a comparisonMode attribute choosing
 * how they combine, Or unless set.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    [ConfigurationCollection(typeof(HeaderMatchConfigurationElement), AddItemName = "match")]
    public sealed class HeaderMatchConfigurationElementCollection : ConfigurationElementCollection<HeaderMatchConfigurationElement, string>
    {
        /// <summary>
        /// Gets or sets how the header matches of this collection are combined.
        /// </summary>
        [ConfigurationProperty("comparisonMode", DefaultValue = HeaderMatchComparisonMode.Or)]
        public HeaderMatchComparisonMode ComparisonMode
        {
            get { return (HeaderMatchComparisonMode)this["comparisonMode"]; }
            set { this["comparisonMode"] = value; }
        }

        protected override object GetElementKey(HeaderMatchConfigurationElement element)
        {
            // Name and value are joined without a separator, so header X-A with value b and header
            // X-Ab with no value both give the key X-Ab.
            return element.HeaderName + element.Value;
        }
    }
}
