using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Public key information
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1SubjectPublicKeyInfo : Asn1Sequence
    {
        /// <summary>
        /// Creates a new instance of the <see cref="Asn1SubjectPublicKeyInfo"/> class.
        /// </summary>
        /// <param name="reader">Reader to read the ASN.1 sequence</param>
        /// <param name="mode">Controls the default behaviour to validate the ASN.1 type information</param>
        public Asn1SubjectPublicKeyInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Default)
            : base(reader, mode)
        {
            // The lambda parameter is ignored and the outer reader is passed. Both refer to the
            // same reader as long as Register passes that reader through.
            AlgorithmIdentifier = Register(r => Asn1AlgorithmIdentifier.Read(reader));
            //Exponent + Modulus
            PublicKey = Register(r => new Asn1BitString(r, Asn1IdentifierValidation.Default));
            // After Freeze, no more fields can be registered, so every field must be read before
            // this point.
            Freeze();
        }

        /// <summary>
        /// Public key bits
        /// </summary>
        public Asn1BitString PublicKey { get; }
        /// <summary>
        /// Algorithm identifier
        /// </summary>
        public Asn1AlgorithmIdentifier AlgorithmIdentifier { get; }
    }
}
