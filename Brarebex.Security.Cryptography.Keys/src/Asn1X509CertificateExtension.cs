/*
 * Reads an X.509 extension sequence in field order: OID, optional critical flag, octet string.
 * Callers then parse the wrapped value with a decoder of their own through DecodeAs.
 */
using System;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// One certificate extension: its OID, the critical flag (FALSE when absent) and the encoded
    /// value, which DecodeAs parses.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1X509CertificateExtension : Asn1Sequence
    {
        private readonly Asn1OctetString _Value;

        public Asn1X509CertificateExtension(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            ExtensionId = Register(r => new Asn1ObjectIdentifier(r));
            // Short-circuits: an absent BOOLEAN gives false without touching critical. A present
            // one gives its value, so an explicit FALSE also gives false.
            Critical = TryRegister(Asn1Factory<Asn1Boolean>.Default, out Asn1Boolean critical) && critical.Value;
            _Value = Register(r => new Asn1OctetString(r));
            Freeze();
        }

        public Asn1ObjectIdentifier ExtensionId { get; }

        public bool Critical { get; }

        public byte[] Value => _Value.GetValue();

        public T DecodeAs<T>(Func<BinaryReader, T> decoder)
        {
            // The reader and its stream are disposed when the decoder returns, so the decoder must
            // finish reading before then and must not keep the reader.
            using (var reader = new BinaryReader(new MemoryStream(Value)))
                return decoder(reader);
        }
    }
}
