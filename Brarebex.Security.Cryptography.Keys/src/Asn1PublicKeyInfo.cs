using System;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// SubjectPublicKeyInfo: the key's algorithm identifier followed by the key bits.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1PublicKeyInfo : Asn1Sequence
    {
        private readonly Lazy<byte[]> _PublicKey;

        /// <summary>
        /// Defaults to Validate for the outer SEQUENCE identifier.
        /// </summary>
        public Asn1PublicKeyInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            AlgorithmIdentifier = Register(Asn1AlgorithmIdentifier.Read);
            // PublicKey is the bit string's bytes, produced on first access.
            _PublicKey = Register(r => new Asn1BitString(r), b => b.GetValue());
            Freeze();
        }

        public Asn1PublicKeyInfo(Asn1AlgorithmIdentifier algorithmIdentifier, byte[] publicKey)
        {
            AlgorithmIdentifier = Register(algorithmIdentifier);
            // Zero unused bits; PublicKey returns the caller's own array, not a copy.
            _PublicKey = Register(new Asn1BitString(0, publicKey), b => publicKey);
            Freeze();
        }

        public Asn1AlgorithmIdentifier AlgorithmIdentifier { get; }

        public byte[] PublicKey => _PublicKey.Value;
    }
}
