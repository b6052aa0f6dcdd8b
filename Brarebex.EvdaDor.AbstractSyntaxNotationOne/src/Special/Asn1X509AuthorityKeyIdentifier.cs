/*
 * Reads an authority key identifier extension, a sequence whose three parts are all optional and
 * are marked by context tags 0, 1 and 2. Each part that is present is stored as read. The public
 * properties convert it on access and return null when the part was absent.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1X509AuthorityKeyIdentifier : Asn1Sequence
    {
        public static readonly Oid ObjectIdentifier = new Oid("2.5.29.35");
        public static readonly Oid ObsoleteObjectIdentifier = new Oid("2.5.29.1");

        private readonly Asn1OctetString _SerialNumber;
        private readonly Asn1OctetString _KeyIdentifier;
        private readonly Asn1GeneralNames _IssuerName;

        public Asn1X509AuthorityKeyIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            // Tags are tried in the order 0, 1, 2, which is the order the parts are laid out in
            // the sequence. A missing part leaves its field null.
            if (TryRegisterImplicitValue(0, out Asn1OctetString keyIdentifier))
            {
                _KeyIdentifier = keyIdentifier;
            }

            if (TryRegisterImplicitValue(1, out Asn1GeneralNames issuerName))
            {
                _IssuerName = issuerName;
            }

            if (TryRegisterImplicitValue(2, out Asn1OctetString serialNumber))
            {
                _SerialNumber = serialNumber;
            }

            Freeze();
        }

        public string KeyIdentifier => _KeyIdentifier?.HexValue;

        /// <summary>
        /// Of the issuer's general names, only the first directory name is used. The result is null
        /// when there is no issuer part or when that part holds no directory name.
        /// </summary>
        public Asn1X500DistinguishedName IssuerName => _IssuerName?.GetNamesOfType<SubjectAlternativeDirectoryName>().FirstOrDefault()?.Name;

        /// <summary>
        /// The raw octets are wrapped in a CertificateSerialNumber. The nullable result keeps "no
        /// serial part" apart from any real value.
        /// </summary>
        public CertificateSerialNumber? SerialNumber => _SerialNumber == null ? (CertificateSerialNumber?)null : new CertificateSerialNumber(_SerialNumber.GetValue());
    }
}
