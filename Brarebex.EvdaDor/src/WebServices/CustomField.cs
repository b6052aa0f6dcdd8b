using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The value of one custom field of a <see cref="LocalUser"/>.
    /// </summary>
    [Serializable]
    public class CustomField : ICustomFieldValue
    {
        /// <inheritdoc />
        public int Id { get; set; }

        /// <inheritdoc />
        public string Value { get; set; }
    }
}
