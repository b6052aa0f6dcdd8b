/*
 * Extends a constructed object with a flag for content that is still awaited.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Asn1.Primitives
{
    public interface IAsn1DeferredContent : IAsn1ConstructedObject
    {
        bool IsWaitingForContent { get; }
    }

}
