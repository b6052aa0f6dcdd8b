/*
 * Enumerates encoder progress: none, waiting for content, or finished.
 */
using Brarebex.Asn1.Primitives;
namespace Brarebex.Asn1.Primitives
{
    public enum EncoderState
    {
        None,
        WaitingForContent,
        Finished
    }
}
