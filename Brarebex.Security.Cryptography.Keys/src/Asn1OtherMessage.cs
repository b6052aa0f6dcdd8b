/*
 * Reads a sequence of an integer, an object identifier, and a value whose type is chosen by that
 * identifier, and exposes the third element as Value.
 */
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    public class Asn1OtherMessage : Brarebex.Asn1.Primitives.Asn1Sequence
    {
        public Asn1OtherMessage(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, ReadElements, mode)
        {
            // Index 2 is the value because ReadElements yields exactly three elements in this
            // order.
            Value = Items[2];
        }

        public Brarebex.Asn1.Primitives.Asn1Object Value { get; }

        private static IEnumerable<Brarebex.Asn1.Primitives.Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Brarebex.Asn1.Primitives.Asn1Integer(reader);
            var oid = new Brarebex.Asn1.Primitives.Asn1ObjectIdentifier(reader);
            yield return oid;
            // The OID read just before picks the type to create, and validation is off so the
            // value's tag is not checked against a universal identifier.
            yield return Brarebex.Asn1.Primitives.Asn1Factory.Create(oid, reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation.None);
        }
    }
}
