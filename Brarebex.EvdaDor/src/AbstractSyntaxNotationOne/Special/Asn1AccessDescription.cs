using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Access Description
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1AccessDescription : Asn1Sequence
    {
        /// <summary>
        /// Creates a new instance of the <see cref="Asn1AccessDescription"/> class.
        /// </summary>
        /// <param name="reader">The reader</param>
        public Asn1AccessDescription(BinaryReader reader)
            : base(reader, Asn1IdentifierValidation.Default)
        {
            // The OID is read first because it determines how the following target must be read.
            Oid = Register(r => new Asn1ObjectIdentifier(r, Asn1IdentifierValidation.Default));
            // The target can be any general name form, so callers check its runtime type before
            // use.
            Target = Register(GeneralNameFactory.Read);
            Freeze();
        }

        /// <summary>
        /// The type of the access description
        /// </summary>
        public Asn1ObjectIdentifier Oid { get; }

        /// <summary>
        /// The actual target.
        /// Use the .NET type of the value to switch the handling.
        /// </summary>
        public Asn1Object Target { get; }
    }
}
