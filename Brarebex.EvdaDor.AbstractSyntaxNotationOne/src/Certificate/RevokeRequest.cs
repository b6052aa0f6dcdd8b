using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;

using Brarebex.Asn1.Primitives;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Certificate
{
    /// <summary>
    /// Provides means to send a revocation request to a certificate authority.
    /// </summary>
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int) Asn1Type.Sequence)]
    public class RevokeRequest: Asn1Sequence
    {
        private readonly Lazy<BigInteger> _SerialNumber;

        /// <summary>
        /// A new OidSlim is created on each access.
        /// </summary>
        public static OidSlim Oid => new OidSlim("1.3.6.1.5.5.7.7.17");

        /// <summary>
        /// The sequence is built from Encode, so the optional fields follow the same order the
        /// reading constructor expects.
        /// </summary>
        public RevokeRequest(Asn1X500DistinguishedName issuer, byte[] serialNumber, CrlReason reason, Asn1GeneralTime invalidityDate = null, Asn1OctetString passPhrase = null, Asn1Utf8String comment = null) : base(Encode(issuer, serialNumber, reason, invalidityDate, passPhrase, comment))
        { }

        public RevokeRequest(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.RELAXED) : base(reader, mode)
        {
            // Issuer, serial number and reason are required and read in this order. The optional
            // fields after them are each tried by type, in the order date, passphrase, comment.
            Issuer        = Register(r => new Asn1X500DistinguishedName(r));
            // The serial number is held lazily and only turned into a BigInteger when SerialNumber
            // is read.
            _SerialNumber = RegisterBigInteger();
            Reason        = Register(r => new Asn1Enumerated(r));

            if (TryRegister<Asn1GeneralTime>(Asn1Factory<Asn1GeneralTime>.Default, out var invalidityDate))
            {
                InvalidityDate = invalidityDate;
            }

            if (TryRegister<Asn1OctetString>(Asn1Factory<Asn1OctetString>.Default, out var passPhrase))
            {
                PassPhrase = passPhrase;
            }

            if (TryRegister<Asn1Utf8String>(Asn1Factory<Asn1Utf8String>.Default, out var comment))
            {
                Comment = comment;
            }

            Freeze();
        }

        public Asn1Utf8String Comment { get; set; }

        public Asn1OctetString PassPhrase { get; }

        public object InvalidityDate { get; }

        public Asn1Enumerated Reason { get; }

        /// <summary>
        /// Specifies the subject name that issued the certificate to revoke.
        /// Reason: The format must be equal to the issuer dn specified in the certificate. You can simply take the RawData property from the X509Certificate2 class and create
        /// a new instance of this class.
        /// </summary>
        public Asn1X500DistinguishedName Issuer { get; }

        /// <summary>
        /// Specifies the serial number of the certificate to revoke.
        /// </summary>
        public string SerialNumber => Enumerable.Reverse(_SerialNumber.Value.ToByteArray()).ToHexString();

        private static IEnumerable<Asn1Object> Encode(Asn1X500DistinguishedName issuer, byte[] serialNumber, CrlReason reason, Asn1GeneralTime invalidityDate = null, Asn1OctetString passphrase = null, Asn1Utf8String comment = null)
        {
            yield return issuer;
            yield return new Asn1Integer(serialNumber);
            yield return new Asn1Enumerated((int) reason);

            // Absent optional values are left out of the sequence entirely instead of being
            // written as empty elements.
            if (invalidityDate != null)
            {
                yield return invalidityDate;
            }

            if (passphrase != null)
            {
                yield return passphrase;
            }

            if (comment != null)
            {
                yield return comment;
            }
        }
    }
}
