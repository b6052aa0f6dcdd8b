using System;
using System.IO;
using System.Text;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// A Curve25519 private key (RFC 8410): version, algorithm identifier and the key seed as an
    /// OCTET STRING wrapped in the private key OCTET STRING.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public abstract class Asn1Curve25519PrivateKey : Asn1Sequence, IAsn1PrivateKey
    {
        private readonly Lazy<byte[]> _Seed;

        protected Asn1Curve25519PrivateKey(BinaryReader reader, Asn1IdentifierValidation mode)
            : base(reader, mode)
        {
            RegisterInt32();
            Register(Asn1AlgorithmIdentifier.Read);
            _Seed = Register(r => new Asn1OctetString(r), o => new Asn1OctetString(new BinaryReader(new MemoryStream(o.GetValue()))).GetValue());
            // Attributes and the public key may follow; they are kept as read.
            while (TryRegisterUnknownObject())
            {
            }
            Freeze();
        }

        protected Asn1Curve25519PrivateKey(byte[] seed)
        {
            Register(0);
            Register(AlgorithmIdentifier);
            RegisterOctetString(new Asn1OctetString(seed).Save());
            _Seed = new Lazy<byte[]>(() => seed);
            Freeze();
        }

        public abstract Asn1AlgorithmIdentifier AlgorithmIdentifier { get; }

        public byte[] Seed => _Seed.Value;

        /// <summary>
        /// Reads a PEM block headed "PRIVATE KEY" or "{label} PRIVATE KEY" and returns a reader
        /// over its DER bytes.
        /// </summary>
        protected static BinaryReader ParseFromReader(TextReader reader, string label)
        {
            var begin = reader.ReadLine();
            if (begin != "-----BEGIN PRIVATE KEY-----" && begin != $"-----BEGIN {label} PRIVATE KEY-----")
                throw new InvalidOperationException($"The text is not a {label} private key.");

            var base64 = new StringBuilder();
            for (var line = reader.ReadLine(); line != null && !line.StartsWith("-----END", StringComparison.Ordinal); line = reader.ReadLine())
                base64.Append(line.Trim());

            return new BinaryReader(new MemoryStream(Convert.FromBase64String(base64.ToString())));
        }
    }
}
