/*
 * Binds the signed-message attribute list to context tag [0], both when it is read and when it is
 * built from items.
 */
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The signed attributes of a signer info, under context tag [0].
    /// </summary>
    [Asn1Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 0)]
    public class AuthenticatedAttributes : SignedMessageAttributes
    {
        public AuthenticatedAttributes(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }

        /// <summary>
        /// Passes the same constructed [0] identifier the class attribute declares, so built and
        /// read objects carry one tag.
        /// </summary>
        public AuthenticatedAttributes(params Asn1Object[] items)
            : base(new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 0), items)
        {
        }
    }
}
