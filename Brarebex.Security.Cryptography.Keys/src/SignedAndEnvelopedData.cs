/*
 * Parses a signed-and-enveloped content structure from a stream as an ASN.1 SEQUENCE. It offers
 * only a reading constructor. The base Asn1Sequence pulls items from ReadElements, which reads the
 * fields in a fixed order. It decides whether each optional collection is present by peeking at
 * the next identifier.
 */
using System.Collections.Generic;
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class SignedAndEnvelopedData : Asn1Sequence
    {
        public SignedAndEnvelopedData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, ReadElements, mode)
        { }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1Integer(reader);
            yield return new Asn1RecipientInfos(reader);
            yield return Asn1AlgorithmIdentifier.Read(reader);
            yield return new EncryptedContentInfo(reader);

            // The first optional collection is marked by a context-specific tag number 0. Any
            // other tag leaves the reader untouched for the next check.
            Identifier certIdentifier = reader.PeekIdentifier();
            if (certIdentifier.Class == IdentifierClass.ContextDependent && certIdentifier.Number == 0)
            {
                yield return new X509Certificate4Collection(reader);
            }

            // Peeks again because reading the first collection, if one was present, has moved the
            // reader. A context-specific tag number 1 marks the second optional collection.
            Identifier crlsIdentifier = reader.PeekIdentifier();
            if (crlsIdentifier.Class == IdentifierClass.ContextDependent && crlsIdentifier.Number == 1)
            {
                yield return new X509Certificate4Collection(reader);
            }

            // SignerInfos is required and is always the last item read.
            yield return new SignerInfos(reader);
        }
    }
}
