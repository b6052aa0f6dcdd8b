namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents an override pseudo type.
    /// </summary>
    /// <remarks>
    /// A conversion exists from <see cref="string"/> to this type. This type is implicitly convertible to string.
    /// </remarks>
    public class Override
    {
        /// <summary>
        /// The wrapped string value.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Implicitly provides the wrapped string value.
        /// </summary>
        public static implicit operator string(Override value)
        {
            // A null Override converts to a null string instead of throwing.
            return value?.Value;
        }

        /// <summary>
        /// Implicitly converts a string to this type.
        /// </summary>
        public static implicit operator Override(string value)
        {
            // Always allocates a new wrapper, so a null string gives a non-null Override whose
            // Value is null.
            return new Override
            {
                Value = value
            };
        }
    }
}
