/*
 * Configures which fallback sender address belongs to which mailbox, as a collection of entries
 * added as mapping items and keyed by mailbox name. The address is read from text through
 * EmailAddressTypeConverter. The De-Mail receive connector passes each MailboxName to
 * EmailAddress.Parse to collect its domains, so there every mailbox name is parsed as an address.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Eine Zuordnung einer Adresse zu einem Postfach
    /// </summary>
    public class FallbackAddressToMailboxMappingConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Der Name des zugeordneten Postfachs
        /// </summary>
        [ConfigurationProperty("mailboxName")]
        public string MailboxName
        {
            get { return (string)this["mailboxName"]; }
            set { this["mailboxName"] = value; }
        }

        /// <summary>
        /// Die Absenderadresse die dem oben angegebenen Postfach zugeordnet werden soll.
        /// </summary>
        [ConfigurationProperty("fallbackAddress")]
        [TypeConverter(typeof(EmailAddressTypeConverter))]
        public EmailAddress FallbackAddress
        {
            get { return (EmailAddress)this["fallbackAddress"]; }
            set { this["fallbackAddress"] = value; }
        }
    }

    /// <summary>
    /// Fallback-Zuordnungen
    /// </summary>
    [ConfigurationCollection(typeof(FallbackAddressToMailboxMappingConfigurationElement), AddItemName = "mapping")]
    public sealed class FallbackAddressToMailboxMappingConfigurationElementCollection : ConfigurationElementCollection<FallbackAddressToMailboxMappingConfigurationElement, string>
    {
        protected override object GetElementKey(FallbackAddressToMailboxMappingConfigurationElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // Entries are keyed by mailbox name alone, so the fallback address plays no part in
            // the key.
            return element.MailboxName;
        }

        public override int GetHashCode()
        {
            // An empty collection always hashes to 0; a non-empty one uses the inherited hash.
            if (Count == 0)
            {
                return 0;
            }

            return base.GetHashCode();
        }
    }
}
