/*
 * Serves as the base for attribute sets where each attribute's concrete type is chosen by its OID.
 * Subclasses can read one from a stream or build one from an identifier and ready-made items.
 */
using System.Collections.Generic;
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public abstract class SignedMessageAttributes : Asn1Sequence
    {
        protected SignedMessageAttributes(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, ReadElements, mode)
        { }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            // Reads until PeekChar returns zero or less, which includes end of stream (-1).
            while (reader.PeekChar() > 0)
            {
                // The nested OID selects a factory from Asn1Factory. The identifier is only peeked
                // because the factory then parses the whole element, identifier included.
                Asn1ObjectIdentifier oid = reader.PeekNestedObjectIdentifier();
                IAsn1Factory factory = Asn1Factory.Get(oid);
                Identifier identifier = reader.PeekIdentifier();
                yield return factory.Create(identifier, reader);
            }
        }

        protected SignedMessageAttributes(Identifier identifier, params Asn1Object[] items)
            : base(identifier, items)
        { }
    }
}
