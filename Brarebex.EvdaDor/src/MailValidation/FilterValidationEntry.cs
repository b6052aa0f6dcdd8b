using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Filter result that carries the spam confidence level. The KnownType attributes let the
    /// data-contract serializer accept the listed subclasses in its place. Its contract name differs
    /// from the type name because LevelOfTrustValidationEntry is written under that name.
    /// </summary>
    [KnownType(typeof(LevelOfTrustValidationEntry))]
    [KnownType(typeof(GreylistValidationEntry))]
    [DataContract(Name = "FilterValidationEntryBase")]
    public class FilterValidationEntry : ValidationEntry
    {
        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float Scl { get; set; }

        protected internal override ValidationEntryType Type
        {
            get
            {
                return ValidationEntryType.FilterValidationEntry;
            }
        }
    }
}
