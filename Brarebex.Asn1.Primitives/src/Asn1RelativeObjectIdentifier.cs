/*
 * Represents ASN.1 universal primitive tag 13. It reuses Asn1ObjectIdentifier with its own
 * identifier.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 13)]
    public sealed class Asn1RelativeObjectIdentifier : Asn1ObjectIdentifier
    {
        private static readonly Identifier _DefaultIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 13);

        public Asn1RelativeObjectIdentifier(OidSlim identifier)
            : base(identifier, _DefaultIdentifier)
        {
            // empty
        }

        /// <summary>
        /// Passes true for isRelative so OidSlim parses the content as a relative identifier.
        /// </summary>
        public Asn1RelativeObjectIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, true, mode)
        {
            // empty
        }
    }
}
