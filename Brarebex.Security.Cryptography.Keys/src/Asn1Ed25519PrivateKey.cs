/*
 * Specializes the Curve25519 private-key encoding for Ed25519: both constructors pass the reader
 * or seed to the base unchanged, Open parses text under the "ED25519" label, and
 * AlgorithmIdentifier reports the Ed25519 identifier.
 */
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    public class Asn1Ed25519PrivateKey : Asn1Curve25519PrivateKey
    {
        public static new Asn1Ed25519PrivateKey Open(System.IO.TextReader reader) => new Asn1Ed25519PrivateKey(Asn1Curve25519PrivateKey.ParseFromReader(reader, "ED25519"));

        public Asn1Ed25519PrivateKey(System.IO.BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation  mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
          
        }

        public Asn1Ed25519PrivateKey(byte[] seed) : base(seed)
        {
          
        }

        public override Asn1AlgorithmIdentifier AlgorithmIdentifier => Ed25519AlgorithmIdentifier.Default;
    }
}
