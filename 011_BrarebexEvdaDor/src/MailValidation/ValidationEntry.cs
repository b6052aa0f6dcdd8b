using System;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Base for one filter or action outcome stored in a validation result. Type is internal so
    /// only this assembly decides the concrete kind.
    /// </summary>
    public abstract class ValidationEntry
    {
        protected internal abstract ValidationEntryType Type { get; }

        public string Name { get; set; }

        public string Id { get; set; }

        public string Message { get; set; }

        public TimeSpan ExecutionTime { get; set; }

        public ExceptionDescription Error { get; set; }

        /// <summary>
        /// Excluded from JSON because a delegate cannot be serialized. Only Message survives a
        /// round trip.
        /// </summary>
        [JsonIgnore]
        public Func<string> LocalizedMessageProvider { get; set; }

        public bool TimedOut { get; set; }
    }
}
