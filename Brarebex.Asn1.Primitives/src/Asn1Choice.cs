using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Asn1.Primitives
{
    /// <summary>
    /// Represents a ʻCHOICEʼ ASN.1 construct, a type that exactly matched one alternative.
    /// </summary>
    public static class Asn1Choice
    {
        /// <summary>
        /// Tries to read the object with the given factory instances.
        /// </summary>
        public static Asn1Object Read(BinaryReader reader, IEnumerable<IAsn1Factory> factories, bool returnUnknownObjectOnFailure = false)
        {
            // Every factory sees the same peeked identifier and the first non-null result wins, so
            // factory order decides between alternatives that match the same tag.
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            if (factories == null) throw new ArgumentNullException(nameof(factories));

            var identifier = reader.PeekIdentifier();
            var result = factories.Select(x => x.Create(identifier, reader, Asn1IdentifierValidation.Validate)).FirstOrDefault(x => x != null);
            if (result == null)
            {
                // With Ignore the unknown object accepts whatever tag is present, so any element
                // is taken rather than failing.
                if (returnUnknownObjectOnFailure) return new Asn1UnknownObject(reader, Asn1IdentifierValidation.Ignore);
                throw new Asn1Exception("Invalid Asn1Choice data");
            }
            return result;
        }
    }
}
