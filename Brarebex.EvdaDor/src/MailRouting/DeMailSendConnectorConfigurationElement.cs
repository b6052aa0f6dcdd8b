using System;
using System.Configuration;
using System.Runtime.Serialization;
using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// A send connector for De-Mail support.
    /// </summary>
    [Serializable]
    [Obsolete("Obsoleted in 14.0")]
    public abstract class DeMailSendConnectorConfigurationElement : SendConnectorConfigurationElement
    {
        /// <summary>
        /// Lazily assigns and persists a Guid the first time an empty Id is read. A getter call can
        /// therefore change the configuration.
        /// </summary>
        [ConfigurationProperty("id")]
        public Guid Id
        {
            get
            {
                var id = (Guid) this["id"];

                if (id == Guid.Empty)
                {
                    id = Guid.NewGuid();
                    Id = id;
                }

                return (Guid)this["id"]; }
            set => this["id"] = value;
        }

        /// <summary>
        /// Checks, if this connector relays mails to a host within the local organization.
        /// </summary>
        public override bool IsLocalDelivery
        {
            get => false;
            set { } // noop
        }

        /// <summary>
        /// Build a new instance.
        /// </summary>
        protected DeMailSendConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Restores the element from its serialized configuration XML.
        /// </summary>
        protected DeMailSendConnectorConfigurationElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [ConfigurationProperty("associatedOwnedDomains")]
        public DomainReferenceConfigurationElementCollection AssociatedOwnedDomains
        {
            get => (DomainReferenceConfigurationElementCollection)this["associatedOwnedDomains"];
            set => this["associatedOwnedDomains"] = value;
        }
    }
}
