/*
 * Base for a configured filter reference with a Guid id and a relative weight that defaults to 1
 * when the attribute is absent. The id is generated on construction. When configuration is read
 * without an id, a new Guid is supplied instead of raising the required-property error.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    [Serializable]
    [JsonTypeInformation]
    public abstract class FilterReference : SerializableConfigurationElement
    {
        protected FilterReference()
        {
            Id = Guid.NewGuid();
        }

        [ConfigurationProperty("id", IsRequired = true)]
        public Guid Id
        {
            get => (Guid) base["id"];
            set => base["id"] = value;
        }

        [ConfigurationProperty("relativeWeight", DefaultValue = 1, IsRequired = false)]
        public int RelativeWeight
        {
            get => (int) base["relativeWeight"];
            set => base["relativeWeight"] = value;
        }

        protected override object OnRequiredPropertyNotFound(string name)
        {
            if (name == "id")
                return Guid.NewGuid();

            return base.OnRequiredPropertyNotFound(name);
        }
    }
}
