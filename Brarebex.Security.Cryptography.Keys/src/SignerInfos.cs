/*
 * Holds a set of SignerInfo records. When read from a stream, the base Asn1Set parses each element
 * with the single SignerInfo factory in _ParserFactories. When built from code, the given records
 * are cast to Asn1Object and copied into an array, and a null sequence is passed on as null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public class SignerInfos : Asn1Set
    {
        private static readonly IAsn1Factory[] _ParserFactories = new[]
        {
            Asn1Factory<SignerInfo>.Default
        };

        public SignerInfos(IEnumerable<SignerInfo> items)
            : base(items?.Cast<Asn1Object>().ToArray())
        { }

        public SignerInfos(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, _ParserFactories, mode)
        { }
    }
}
