using System;
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Einstellungen für einen DoI-Quittungsempfänger
    /// </summary>
    [Serializable]
    [Obsolete("Obsoleted in 14.0")]
    public sealed class DoiSendConnectorConfigurationElement : SendConnectorConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public const string ElementName = "doiConnector";

        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Der Zeitstempel der letzten erfolgreichen Aktualisierung.
        /// </summary>
        [ConfigurationProperty("lastSuccessfulSynchronization")]
        public DateTime? LastSuccessfulSynchronization
        {
            // Null when no synchronization has been recorded.
            get { return (DateTime?)this["lastSuccessfulSynchronization"]; }
            set { this["lastSuccessfulSynchronization"] = value; }
        }

        /// <summary>
        /// Die URL zu der Mailer-Tabelle
        /// </summary>
        [ConfigurationProperty("mailerTableSourceUrl")]
        public Uri MailerTableSourceUrl
        {
            get { return (Uri)this["mailerTableSourceUrl"]; }
            set { this["mailerTableSourceUrl"] = value; }
        }

        /// <summary>
        /// Der Benutzername für die Authentifizierung
        /// </summary>
        [ConfigurationProperty("userName")]
        public string UserName
        {
            get { return (string)this["userName"]; }
            set { this["userName"] = value; }
        }

        /// <summary>
        /// Das Passwort für die Authentifizierung
        /// </summary>
        [ConfigurationProperty("password")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string Password
        {
            // Stored through the DPAPI converter, so the written value is protected and not plain
            // text.
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        /// <summary>
        /// Das Passwort für die Authentifizierung
        /// </summary>
        [ConfigurationProperty("cleartextPassword")]
        public string CleartextPassword
        {
            // Lets a password be written in plain text; PostDeserialize moves it into Password.
            get { return (string)this["cleartextPassword"]; }
            set { this["cleartextPassword"] = value; }
        }

        /// <summary>
        /// Gibt an, welche Kosten der DoI Connector hat.
        /// </summary>
        [ConfigurationProperty("cost", DefaultValue = 25)]
        public Int32 Cost
        {
            // Defaults to 25 when the attribute is absent.
            get { return (Int32)this["cost"]; }
            set { this["cost"] = value; }
        }

        /// <summary>
        /// Runs after loading: a cleartext password replaces Password and is then cleared, so a
        /// later save keeps only the protected value.
        /// </summary>
        protected override void PostDeserialize()
        {
            base.PostDeserialize();

            // An empty or missing cleartext value leaves the existing Password unchanged.
            if (CleartextPassword.IsNotNullOrEmpty())
            {
                Password = CleartextPassword;
                CleartextPassword = null;
            }
        }

        /// <summary>
        /// Der Smarthost, der zum Versenden der Quittung benutzt werden soll.
        /// </summary>
        [ConfigurationProperty("doiSmartHost")]
        public string DoiSmartHost
        {
            get => (string)this["doiSmartHost"];
            set => this["doiSmartHost"] = value;
        }

        /// <summary>
        /// Zustellart bei der DoI Quittung
        /// </summary>
        [ConfigurationProperty("deliveryMethod")]
        public DoiConnectorResolverDeliveryMethod DeliveryMethod
        {
            get => (DoiConnectorResolverDeliveryMethod)this["deliveryMethod"];
            set => this["deliveryMethod"] = value;
        }

        /// <summary>
        /// Definiert, wann die Aktualisierung beginnt. Die Uhrzeit ist in Lokaler Zeit.
        /// </summary>
        [ConfigurationProperty("updateStartTime", DefaultValue = "03:00:00")]
        public TimeSpan UpdateStartTime
        {
            // Parsed from "03:00:00" by default, which is three o'clock local time.
            get => (TimeSpan)this["updateStartTime"];
            set => this["updateStartTime"] = value;
        }

        /// <summary>
        /// Definiert, wie damit umgegangen wird, wenn der Sender einer Mail für die DoI Prüfung nicht validiert war
        /// </summary>
        [ConfigurationProperty("invalidSenderBehaviour", DefaultValue = DoiInvalidSenderBehaviour.RejectMail)]
        public DoiInvalidSenderBehaviour InvalidSenderBehaviour
        {
            get => (DoiInvalidSenderBehaviour)this["invalidSenderBehaviour"];
            set => this["invalidSenderBehaviour"] = value;
        }

        /// <summary>
        /// Always false; the setter ignores any value.
        /// </summary>
        public override bool IsLocalDelivery
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// A fixed key, so a collection keyed on Key can hold only one such connector.
        /// </summary>
        public override string Key => ElementName;
    }
}
