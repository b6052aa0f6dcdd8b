/*
 * Records that a message exceeded the mail size limit, holding either the numeric limit with no
 * error text or an error text alone.
 */
using System;

using JetBrains.Annotations;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    public class MaximumMailSizeExceededEntry : ExtendableValidationEntry
    {
        public long MaximumSize { get; }

        protected override OperationType OperationType => OperationType.MaximumMailSizeExceeded;

        [JsonConstructor]
        public MaximumMailSizeExceededEntry(long maximumSize)
            : base(null)
        {
            MaximumSize = maximumSize;
        }

        /// <summary>
        /// MaximumSize stays 0 on this path, since only the error reaches the base.
        /// </summary>
        public MaximumMailSizeExceededEntry([NotNull] string error)
            : base(error)
        {
        }
    }
}
