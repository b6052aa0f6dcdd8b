/*
 * Describes an ASN.1 object that holds child objects, exposed as a read-only list.
 */
using System.Collections.Generic;
using Brarebex.Asn1.Primitives;
namespace Brarebex.Asn1.Primitives
{
    public interface IAsn1ConstructedObject
    {
        IReadOnlyList<Asn1Object> Items { get; }
        bool HasItems { get; }
    }
}
