/*
 * Reads a subject public key info structure from a binary reader, taking the algorithm identifier
 * first and then the key as a bit string, in the order the encoded sequence holds them. It then
 * freezes the object so both parts stay fixed.
 */
using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1SubjectPublicKeyInfo : Asn1Sequence
    {
        public Asn1SubjectPublicKeyInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            AlgorithmIdentifier = Register(r => Asn1AlgorithmIdentifier.Read(reader));
            PublicKey = Register(r => new Asn1BitString(r, Asn1IdentifierValidation.StrictValidation, false));

            Freeze();
        }

        public Asn1BitString PublicKey { get; }
        public Asn1AlgorithmIdentifier AlgorithmIdentifier { get; }
    }
}
