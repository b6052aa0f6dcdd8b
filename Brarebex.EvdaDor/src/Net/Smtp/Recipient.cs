using System;
using System.Runtime.Serialization;
using Brarebex.Net;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// Represents a recipient address
    /// </summary>
    [Serializable]
    [KnownType(typeof(DeliveryStatusMessageRequestOptions))]
    [KnownType(typeof(EmailAddress))]
    [KnownType(typeof(OriginalRecipientAddress))]
    public class Recipient : IEquatable<Recipient>, IEquatable<EmailAddress>
    {
        /// <summary>
        /// Gets the address of this recipient.
        /// </summary>
        public EmailAddress Address { get; }

        /// <summary>
        /// Gets the delivery status notification options requested from the upstream SMTP server.
        /// </summary>
        public DeliveryStatusMessageRequestOptions DeliveryStatusMessageRequestOptions { get; }

        /// <summary>
        /// Gets the original address according to RFC 3798.
        /// </summary>
        public OriginalRecipientAddress OriginalAddress { get; }

        /// <inheritdoc />
        /// <summary>
        /// Creates a new instance of the <see cref="Recipient"/> class.
        /// </summary>
        /// <param name="address">Contains the email address.</param>
        /// <param name="originalAddress">Contains an optional original recipient address according to RFC 3798.</param>
        /// <param name="deliveryStatusMessageOptions">Contains an option to define under which conditions another host has to send a delivery status message (DSN).</param>
        public Recipient(
            EmailAddress address,
            OriginalRecipientAddress originalAddress = null,
            DeliveryStatusMessageRequestOptions deliveryStatusMessageOptions = DeliveryStatusMessageRequestOptions.Failure)
        {
            // The address is mandatory; the original address may be null and the DSN option
            // defaults to Failure.
            Address = address ?? throw new ArgumentNullException(nameof(address));

            OriginalAddress = originalAddress;
            DeliveryStatusMessageRequestOptions = deliveryStatusMessageOptions;
        }

        /// <summary>
        /// A null argument gives false through the null-conditional; otherwise equality is decided
        /// by the EmailAddress comparison.
        /// </summary>
        public bool Equals(EmailAddress other)
        {
            // ReSharper disable once PossibleNullReferenceException
            return other?.Equals(Address) == true;
        }

        /// <summary>
        /// Two recipients are equal when their addresses match. The original address and the DSN
        /// options are ignored, consistent with GetHashCode.
        /// </summary>
        public bool Equals(Recipient other)
        {
            return other is not null && (ReferenceEquals(this, other) || other.Address.Equals(Address));
        }

        /// <summary>
        /// Unlike the conversion in OriginalRecipientAddress, a null address maps to a null
        /// recipient here instead of throwing.
        /// </summary>
        public static implicit operator Recipient(EmailAddress address)
        {
            if (address != null)
            {
                return new Recipient(address);
            }

            return null;
        }

        /// <summary>
        /// A new instance with the same references; the address and the original address objects
        /// are shared, not duplicated.
        /// </summary>
        public Recipient Clone()
        {
            return new Recipient(Address, OriginalAddress, DeliveryStatusMessageRequestOptions);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (ReferenceEquals(this, obj)) return true;

            // An exact type match is required, so a subclass instance never equals a plain
            // Recipient through this overload.
            if (obj.GetType() != typeof(Recipient))
            {
                return false;
            }

            return Equals((Recipient)obj);
        }

        /// <summary>
        /// Hashes only the address, matching Equals. The null fallback cannot be reached after
        /// construction because the constructor rejects null.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable once PossibleNullReferenceException
            return Address?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Goes through object.Equals, so two nulls compare equal and a single null does not.
        /// </summary>
        public static bool operator ==(Recipient left, Recipient right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Recipient left, Recipient right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Keeps the original address and the DSN options while replacing the delivery address; a
        /// null address throws in the constructor.
        /// </summary>
        public Recipient Rewrite(EmailAddress mailAddress)
        {
            return new Recipient(mailAddress, OriginalAddress, DeliveryStatusMessageRequestOptions);
        }

        /// <summary>
        /// For logging only; this format is not meant to be parsed back.
        /// </summary>
        public override string ToString()
        {
            return $"{Address} (original address {OriginalAddress}, DSN request {DeliveryStatusMessageRequestOptions})";
        }
    }
}
