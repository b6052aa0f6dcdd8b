using System;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// An original recipient address according to RFC 3798.
    /// </summary>
    [Serializable]
    public class OriginalRecipientAddress : IEquatable<EmailAddress>
    {
        /// <summary>
        /// The address type written for ordinary mail addresses. Type comparison in Equals ignores
        /// case, so "RFC822" also matches.
        /// </summary>
        private const string EmailAddressType = "rfc822";

        /// <summary>
        /// The address type part of the value, i.e. the text before the first ';' in the
        /// "type;value" form.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The address text after the first ';'. It may itself contain further ';' characters.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Creates a new instance of the <see cref="OriginalRecipientAddress"/> class.
        /// </summary>
        /// <param name="type">Type of the address that shall be written.</param>
        /// <param name="value">Value of the address that shall be written.</param>
        public OriginalRecipientAddress(string type, string value)
        {
            // An empty string is rejected just like null, so both parts are always non-empty once
            // constructed.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(nameof(value));
            if (string.IsNullOrEmpty(type))
                throw new ArgumentNullException(nameof(type));

            Type = type;
            Value = value;
        }

        /// <summary>
        /// Converts an <see cref="EmailAddress"/> instance to an <see cref="OriginalRecipientAddress"/> instance.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static OriginalRecipientAddress FromEmailAddress(EmailAddress address)
        {
            // Without this check, a null address would fail later with a NullReferenceException
            // instead of a named argument error.
            if (address == null)
                throw new ArgumentNullException(nameof(address));

            // Only the bare Address text is kept, and it is always tagged with the rfc822 type.
            return new OriginalRecipientAddress(EmailAddressType, address.Address);
        }

        /// <summary>
        /// Converts an <see cref="EmailAddress"/> instance to an <see cref="OriginalRecipientAddress"/> instance.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static implicit operator OriginalRecipientAddress(EmailAddress address)
        {
            // Lets an EmailAddress be passed wherever an original recipient is expected. A null
            // address throws here instead of producing null.
            return FromEmailAddress(address);
        }

        /// <summary>
        /// Accepts either "type;value" or a bare mail address. Null or empty input throws rather
        /// than returning false.
        /// </summary>
        public static bool TryParse(string input, out OriginalRecipientAddress result)
        {
            if (string.IsNullOrEmpty(input))
                throw new ArgumentNullException(nameof(input));

            var index = input.IndexOf(';');

            // Without a separator the whole input must parse as a mail address, and then it is
            // stored with the rfc822 type.
            if (index == -1)
            {
                if (EmailAddress.TryParse(input, out var address, false) == false)
                {
                    result = null;
                    return false;
                }
                result = new OriginalRecipientAddress(EmailAddressType, address.Address);
                return true;
            }

            // The type is not checked against known types here. An input that starts or ends with
            // ';' leaves an empty part, and the constructor then throws instead of returning
            // false.
            result = new OriginalRecipientAddress(input.Substring(0, index), input.Substring(index + 1));
            return true;
        }

        /// <summary>
        /// Only rfc822-typed values can equal a mail address; any other type always returns false.
        /// </summary>
        public bool Equals(EmailAddress other)
        {
            // The cast makes sure EmailAddress's own null comparison is used, not the comparison
            // of this class.
            if (other == (EmailAddress) null)
                return false;

            if (EmailAddressType.Equals(Type, StringComparison.OrdinalIgnoreCase) == false)
                return false;

            // The stored text is parsed again on every call, so a value that does not parse
            // compares unequal instead of throwing.
            return EmailAddress.TryParse(Value, out var address, false) && address.Equals(other);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Writes the "type;value" form that TryParse reads back.
            return Type + ";" + Value;
        }
    }
}
