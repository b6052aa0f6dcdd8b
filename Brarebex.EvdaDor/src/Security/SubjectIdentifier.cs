using System;
using System.Security.Cryptography.Pkcs;

using Brarebex.Security.Cryptography.Keys;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Represents a subject identifier in a CMS structure.
    /// </summary>
    public sealed class SubjectIdentifier
    {
        /// <summary>
        /// Initializes a new subject identifier.
        /// </summary>
        /// <param name="type">The type of this identifier.</param>
        /// <param name="subjectKeyIdentifier">The key identifier as HEX string if the type is <see cref="SubjectIdentifierType.SubjectKeyIdentifier"/>.</param>
        /// <param name="issuerName">The name of the issuer of the certificate if tye type is <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/>.</param>
        /// <param name="serialNumber">The serial number of the certificate if tye type is <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/>.</param>
        [JsonConstructor]
        public SubjectIdentifier(SubjectIdentifierType type, string subjectKeyIdentifier, string issuerName, CertificateSerialNumber? serialNumber)
        {
            // No check ties the filled members to the type; the two convenience constructors are
            // what keep them consistent.
            Type = type;
            SubjectKeyIdentifier = subjectKeyIdentifier;
            IssuerName = issuerName;
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// Initializes a new subject identifier from a key identifier.
        /// </summary>
        /// <param name="subjectKeyIdentifier">The HEX string of the key identifier.</param>
        public SubjectIdentifier(string subjectKeyIdentifier)
            :this(SubjectIdentifierType.SubjectKeyIdentifier, subjectKeyIdentifier, null, null)
        { }

        /// <summary>
        /// Initializes a new subject identifier from a issuer name and serial number.
        /// </summary>
        /// <param name="issuerName">The name of the issuer as string.</param>
        /// <param name="serialNumber">The serial number of the certificate.</param>
        public SubjectIdentifier(string issuerName, CertificateSerialNumber serialNumber)
            :this(SubjectIdentifierType.IssuerAndSerialNumber, null, issuerName, serialNumber)
        { }

        /// <summary>
        /// ToString output. For example, issuer "CN=Ca" with serial 01 gives "CN=Ca:01"; with a
        /// null part the interpolation leaves that side empty.
        /// </summary>
        private string Id
        {
            get
            {
                switch (Type)
                {
                    case SubjectIdentifierType.IssuerAndSerialNumber:
                        return $"{IssuerName}:{SerialNumber}";
                    case SubjectIdentifierType.SubjectKeyIdentifier:
                        return SubjectKeyIdentifier;
                    default:
                        // Types that match no case fall back to the enum name, so such identifiers
                        // never show an issuer, a serial or a key value.
                        return Type.ToString();
                }
            }
        }


        /// <summary>
        /// Gets the type of the identifier.
        /// </summary>
        public SubjectIdentifierType Type { get; }

        /// <summary>
        /// Gets the subject key identifier if the <see cref="Type"/> is <see cref="SubjectIdentifierType.SubjectKeyIdentifier"/> else <c>null</c>.
        /// </summary>
        public string SubjectKeyIdentifier { get; }

        /// <summary>
        /// Gets the name of the issuer of the associated certificate if the <see cref="Type"/> is <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/> else <c>null</c>.
        /// </summary>
        public string IssuerName { get; }

        /// <summary>
        /// Gets the serial number of the associated certificate <see cref="Type"/> is <see cref="SubjectIdentifierType.IssuerAndSerialNumber"/> else <c>null</c>.
        /// </summary>
        public CertificateSerialNumber? SerialNumber { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return Id;
        }
    }
}
