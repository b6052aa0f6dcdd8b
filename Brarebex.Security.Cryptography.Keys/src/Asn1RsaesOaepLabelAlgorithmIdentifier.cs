/*
 * Represents an algorithm identifier SEQUENCE whose OID is Oids.Algorithms.Label and whose
 * parameter is either NULL or an octet string. It is built from those values or read from a
 * BinaryReader, in which case ReadElements supplies the parts to the base class.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;


namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1RsaesOaepLabelAlgorithmIdentifier : Asn1AlgorithmIdentifier
    {
        public Asn1RsaesOaepLabelAlgorithmIdentifier() 
            : base(Oids.Algorithms.Label, Asn1Null.Default)
        { 
        }

        public Asn1RsaesOaepLabelAlgorithmIdentifier(Asn1OctetString octetString)
            : base(Oids.Algorithms.Label, octetString)
        { 
        }

        public Asn1RsaesOaepLabelAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, ReadElements, mode)
        {
        }

        static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Enforce);
            // The OID is read first and always. NULL and then an octet string are each taken only
            // when present.
            if (Asn1Optional.Read(reader, Asn1Factory<Asn1Null>.Default, out Asn1Null publicKey))
            {
                yield return publicKey;
            } 
            if (Asn1Optional.Read(reader, Asn1Factory<Asn1OctetString>.Default, out Asn1OctetString parameters))
            {
                yield return parameters;
            } 
        }

        public byte[] Value 
        {
            // Returns null unless the second item is an octet string. For example, it is null when
            // the identifier was built with NULL or read without parameters.
            get => (Items.ElementAtOrDefault(1) as Asn1OctetString)?.GetValue();
        }
    }
}
