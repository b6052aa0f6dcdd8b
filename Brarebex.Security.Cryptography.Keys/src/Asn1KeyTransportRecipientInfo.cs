/*
 * Models the key transport form of recipient info as a universal sequence of version, recipient
 * identifier, algorithm and encrypted key. When reading, the version picks the identifier form: 0
 * means an issuer and serial number, and any other value means an implicit tag-0 subject key
 * identifier. The building constructor always writes version 0 with an issuer and serial number.
 * Each instance therefore sets only one of IssuerAndSerialNumber and the subject key identifier;
 * the other stays null.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    [Brarebex.Asn1.Primitives.Asn1Identifier(Brarebex.Asn1.Primitives.IdentifierClass.Universal, Brarebex.Asn1.Primitives.IdentifierType.Constructed, (int)Brarebex.Asn1.Primitives.Asn1Type.Sequence)]
    public sealed class Asn1KeyTransportRecipientInfo : Asn1RecipientInfo, IRecipientIdentifier
    {
        private readonly Lazy<Brarebex.Asn1.Primitives.Asn1OctetString> _SubjectKeyIdentifier;

        public Asn1KeyTransportRecipientInfo(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            Version = RegisterInt32().Value;
            if (Version == 0)
            {
                IssuerAndSerialNumber = Register(r => new Asn1IssuerAndSerialNumber(r));
            }
            else
            {
                // The implicit tagged value is unwrapped to its octet string content only when
                // first used.
                _SubjectKeyIdentifier = Register(r => Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValue<Brarebex.Asn1.Primitives.Asn1OctetString>.Read(r, 0), e => e.Content);
            }
            Algorithm = Register(Asn1AlgorithmIdentifier.Read);
            EncryptedKey = Register(r => new Brarebex.Asn1.Primitives.Asn1OctetString(r));
            Freeze();
        }

        public Asn1KeyTransportRecipientInfo(Asn1X500DistinguishedName issuer, CertificateSerialNumber serialNumber, Asn1AlgorithmIdentifier algorithmIdentifier, byte[] encryptedKey)
        {
            // Register returns the registered integer, so Version and the encoded value come from
            // the same object.
            Version = Register(0).Value;
            IssuerAndSerialNumber = Register(new Asn1IssuerAndSerialNumber(issuer, serialNumber));
            Algorithm = Register(algorithmIdentifier);
            EncryptedKey = Register(new Brarebex.Asn1.Primitives.Asn1OctetString(encryptedKey));
            Freeze();
        }

        /// <summary>
        /// The interface member returns raw bytes and the public property returns hex text. Both
        /// are null when the recipient is identified by issuer and serial number.
        /// </summary>
        byte[] IRecipientIdentifier.SubjectKeyIdentifier => _SubjectKeyIdentifier?.Value.GetValue();

        public string SubjectKeyIdentifier => _SubjectKeyIdentifier?.Value.HexValue;

        public override int Version { get; }

        public Asn1IssuerAndSerialNumber IssuerAndSerialNumber { get; }

         public Asn1AlgorithmIdentifier Algorithm { get; }

        public Brarebex.Asn1.Primitives.Asn1OctetString EncryptedKey { get; }

        private static byte[] HexToBytes(string hexString)
        {
            var result = new byte[hexString.Length / 2];
            for (int index = 0; index < result.Length; index++)
            {
                result[index] = byte.Parse(hexString.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return result;
        }
    }
}
