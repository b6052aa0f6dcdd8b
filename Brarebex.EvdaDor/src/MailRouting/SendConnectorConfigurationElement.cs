using System;
using System.Configuration;
using System.Runtime.Serialization;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Basisklasse für die Varianten der Quittungsempfänger.
    /// </summary>
    [Serializable]
    [Obsolete("Obsoleted in 14.0")]
    public abstract class SendConnectorConfigurationElement : SerializableConfigurationElement
    {
        protected SendConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Restores the element from its serialized configuration XML.
        /// </summary>
        protected SendConnectorConfigurationElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Accepting isEnabled without storing it keeps old configuration files loadable.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            if (name == "isEnabled")
            {
                // Das Attribut isEnabled wird seit Version 9 nicht mehr verwendet und auf das Element auf dass der Connector zugeordnet ist verlagert.
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        /// <summary>
        /// Der Name des Elements.
        /// </summary>
        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Gibt an ob der Connector zum Ausliefern von Mails im lokalen Netz angesprochen wird
        /// </summary>
        public abstract bool IsLocalDelivery { get; set; }

        /// <summary>
        /// Eine Kennung für den Connector
        /// </summary>
        public abstract string Key { get; }
    }
}
