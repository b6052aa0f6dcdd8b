/*
 * Exposes a tag number and the Asn1Object held under it.
 */
using Brarebex.Asn1.Primitives;
namespace Brarebex.Asn1.Primitives
{
    public interface IAsn1TaggedValue
    {
        int TagNumber { get;  }
        Asn1Object Value { get; }
    }
}
