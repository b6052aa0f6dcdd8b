/*
 * Describes one content-filter entry as a configuration element. It holds an integer key, a name,
 * a nested conditions collection, and action names for untrusted, trusted and web portal mails,
 * plus a fallback enum. Every property reads and writes the base element's indexer under its
 * attribute name, so the string in each attribute and getter must match. The two deserialization
 * hooks accept and discard a fixed set of attributes and child elements that would otherwise be
 * passed to base handling as unrecognized.
 */
using System;
using System.Configuration;
using System.Xml;
using Brarebex.Configuration;
using Brarebex.EvdaDor.ServiceConfiguration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0", false)]
    public class ContentFilterEntryConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Index is both required and the key, and the owning collection keys entries by this
        /// value, so two entries with the same index map to one key.
        /// </summary>
        [ConfigurationProperty("index", IsRequired = true, IsKey = true)]
        public int Index
        {
            get { return (int)this["index"]; }
            set { this["index"] = value; }
        }

        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("conditions")]
        public ContentFilterEntryConditionConfigurationElementCollection Conditions
        {
            get { return (ContentFilterEntryConditionConfigurationElementCollection)this["conditions"]; }
            set { this["conditions"] = value; }
        }

        /// <summary>
        /// Action of this filter entry for mails from untrusted senders.
        /// </summary>
        [ConfigurationProperty("actionNameForUntrustedMails")]
        public string ActionOnUntrustedMails
        {
            get { return (string)this["actionNameForUntrustedMails"]; }
            set { this["actionNameForUntrustedMails"] = value; }
        }

        /// <summary>
        /// Action of this filter entry for mails from trusted senders.
        /// </summary>
        [ConfigurationProperty("actionNameForTrustedMails")]
        public string ActionOnTrustedMails
        {
            get { return (string)this["actionNameForTrustedMails"]; }
            set { this["actionNameForTrustedMails"] = value; }
        }

        [ConfigurationProperty("actionNameForWebPortalMails")]
        public string ActionOnWebPortalMails
        {
            get { return (string)this["actionNameForWebPortalMails"]; }
            set { this["actionNameForWebPortalMails"] = value; }
        }

        /// <summary>
        /// When the attribute is absent, the getter returns None from the declared default rather
        /// than failing the cast.
        /// </summary>
        [ConfigurationProperty("actionOnWebPortalMailsFallback", DefaultValue = WebPortalContentFilterActionFallback.None)]
        public WebPortalContentFilterActionFallback ActionOnWebPortalMailsFallback
        {
            get { return (WebPortalContentFilterActionFallback)this["actionOnWebPortalMailsFallback"]; }
            set { this["actionOnWebPortalMailsFallback"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Names are compared case-insensitively, so "FileName" is also skipped. Returning true
            // marks the attribute as handled, and its value is dropped without being stored.
            if (string.Equals(name, "fileName", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, "minimumSize", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, "maximumSize", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(name, "contentType", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Any other unknown attribute goes to the base handling.
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            // These two element names are matched case-insensitively and consumed whole, children
            // included, without storing anything.
            if (string.Equals(elementName, "actionForUntrustedMails", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(elementName, "actionForTrustedMails", StringComparison.OrdinalIgnoreCase))
            {
                // Closing a subtree reader leaves the reader on the element's last node, where
                // the caller expects it.
                reader.ReadSubtree().Close();
                return true;
            }

            // Any other unknown child element goes to the base handling.
            return base.OnDeserializeUnrecognizedElement(elementName, reader);
        }
    }
}
