/*
 * Data contract base for one entry in a validation result; subclasses supply the entry type.
 * Members marked DataMember are serialized. The localized message provider is a delegate and is
 * left out of both data contract and JSON output.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    [DataContract]
    public abstract class ValidationEntry
    {
        protected internal abstract ValidationEntryType Type { get; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public TimeSpan ExecutionTime { get; set; }

        [DataMember]
        public ExceptionDescription Error { get; set; }

        [JsonIgnore]
        public Func<string> LocalizedMessageProvider { get; set; }

        [DataMember]
        public bool TimedOut { get; set; }
    }
}
