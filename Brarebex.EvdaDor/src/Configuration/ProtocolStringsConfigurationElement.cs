/*
 * Holds texts used in protocol replies: the refused message, refused connection, welcome,
 * connection end and unable-to-relay strings. Each has an English default that is used when the
 * configuration omits it. A mailboxNotFound attribute is accepted only so it can be discarded.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class ProtocolStringsConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("messageRefused", DefaultValue = "This email was rejected because it violates our security policy")]
        public string MessageRefused
        {
            get { return (string) this["messageRefused"]; }
            set { this["messageRefused"] = value; }
        }

        [ConfigurationProperty("connectionRefused", DefaultValue = "The connection was not accepted at this time. Please try again later.")]
        public string ConnectionRefused
        {
            get { return (string) this["connectionRefused"]; }
            set { this["connectionRefused"] = value; }
        }

        /// <summary>
        /// The %h token is stored exactly as written. This element does not substitute it.
        /// </summary>
        [ConfigurationProperty("welcome", DefaultValue = "%h - EvdaDor ready")]
        public string Welcome
        {
            get { return (string) this["welcome"]; }
            set { this["welcome"] = value; }
        }

        [ConfigurationProperty("connectionEnd", DefaultValue = "Service closing transmission channel")]
        public string ConnectionEnd
        {
            get { return (string) this["connectionEnd"]; }
            set { this["connectionEnd"] = value; }
        }

        [ConfigurationProperty("unableToRelay", DefaultValue = "Unable to relay")]
        public string UnableToRelay
        {
            get { return (string) this["unableToRelay"]; }
            set { this["unableToRelay"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Returning true drops mailboxNotFound, so files that still set it load without a
            // configuration error. No property keeps its value.
            if (name == "mailboxNotFound")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
