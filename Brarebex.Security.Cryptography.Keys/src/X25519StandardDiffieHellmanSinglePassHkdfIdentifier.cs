/*
 * Abstract key-encryption algorithm identifier that adds no members; its constructors pass an OID
 * pair or a binary reader straight to the base class.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public abstract class X25519StandardDiffieHellmanSinglePassHkdfIdentifier : KeyEncryptionAlgorithmIdentifier
    {
        protected X25519StandardDiffieHellmanSinglePassHkdfIdentifier(OidSlim oid, OidSlim keyWrapAlgorithm) : base(oid, keyWrapAlgorithm)
        {
        }

        /// <summary>
        /// Callers that omit mode get the PrimitivesAndIndefiniteLength validation mode.
        /// </summary>
        protected X25519StandardDiffieHellmanSinglePassHkdfIdentifier(System.IO.BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.PrimitivesAndIndefiniteLength) : base(reader, mode)
        {
        }
    }
}
