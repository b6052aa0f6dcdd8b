/*
 * Sorts ASN.1 objects by their complete saved encoding and returns a read-only list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brarebex.Asn1.Primitives
{
    public static class Asn1DerEncodingExtensions
    {
        public static IEnumerable<T> ApplyDerOrder<T>(this IEnumerable<T> items) where T : Asn1Object
        {
            // OrderBy calls Save once per item to build its sort key.
            return items.OrderBy(x => x.Save(), Asn1DerComparer.Default).ToList().AsReadOnly();
        }
    }
}
