/*
 * Describes one header condition: a required header name and an optional value.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    public sealed class HeaderMatchConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("headerName", IsRequired = true)]
        public string HeaderName
        {
            get { return (string)this["headerName"]; }
            set { this["headerName"] = value; }
        }

        /// <summary>
        /// Left unset, Value counts as empty text in the collection's key.
        /// </summary>
        [ConfigurationProperty("value")]
        public string Value
        {
            get { return (string)this["value"]; }
            set { this["value"] = value; }
        }
    }
}
