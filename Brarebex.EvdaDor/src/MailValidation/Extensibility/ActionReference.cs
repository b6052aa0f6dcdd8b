/*
 * Base for a configured action reference that is identified by a Guid and carries JSON type
 * information. A new id is generated on construction. A configuration read without an id also
 * receives a new Guid instead of failing the required-property check.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    [JsonTypeInformation]
    public abstract class ActionReference : SerializableConfigurationElement
    {
        [ConfigurationProperty("id", IsRequired = true)]
        public Guid Id
        {
            get => (Guid) base["id"];
            set => base["id"] = value;
        }

        protected ActionReference()
        {
            Id = Guid.NewGuid();
        }

        public virtual int ExecutionIndex => 0;

        protected override object OnRequiredPropertyNotFound(string name)
        {
            if (name == "id")
                return Guid.NewGuid();

            return base.OnRequiredPropertyNotFound(name);
        }
    }
}
