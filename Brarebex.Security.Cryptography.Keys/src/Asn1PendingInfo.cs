/*
 * Reads a two-element sequence, an integer followed by a generalized time, through the base
 * sequence reader driven by the ReadElements iterator.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    internal class Asn1PendingInfo : Asn1Sequence
    {
        public Asn1PendingInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Universal) : base(reader, ReadElements, mode)
        {
        }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1Integer(reader);
            yield return new Asn1GeneralTime(reader);
        }
    }
}
