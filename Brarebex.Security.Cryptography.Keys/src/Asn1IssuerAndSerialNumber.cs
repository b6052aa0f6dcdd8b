/*
 * Holds an issuer name and a certificate serial number as an ASN.1 sequence. The sequence is
 * either built from values or read from a stream, in issuer-then-serial order, and the serial
 * number is exposed through a lazy value.
 */
using System;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Brarebex.Asn1.Primitives.Asn1Identifier(Brarebex.Asn1.Primitives.IdentifierClass.Universal, Brarebex.Asn1.Primitives.IdentifierType.Constructed, (int)Brarebex.Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1IssuerAndSerialNumber : Brarebex.Asn1.Primitives.Asn1Sequence
    {
        private readonly Lazy<CertificateSerialNumber> _SerialNumber;

        public Asn1IssuerAndSerialNumber(Asn1X500DistinguishedName issuer, CertificateSerialNumber serialNumber)
        {
            Issuer = Register(issuer);
            // When building, the lazy value returns the given serial number object itself rather
            // than converting it back from the encoded integer.
            _SerialNumber = Register(serialNumber.ToAsn1Integer(), _ => serialNumber);
            Freeze();
        }

        public Asn1IssuerAndSerialNumber(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            Issuer = Register(r => new Asn1X500DistinguishedName(r, mode));
            // When reading, the decoded integer is wrapped in a CertificateSerialNumber only when
            // SerialNumber is first read.
            _SerialNumber = Register(r => new Brarebex.Asn1.Primitives.Asn1Integer(r, mode), i => new CertificateSerialNumber(i));
            Freeze();
        }

        public Asn1X500DistinguishedName Issuer { get; }

        public CertificateSerialNumber SerialNumber => _SerialNumber.Value;
    }
}
