/*
 * Enumerates CMC status values, numbered in order from Success at zero.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum CmcStatusCode
    {
        Success,
        Reserved,
        Failed,
        Pending,
        NoSupport,
        ConfirmRequired,
        PopRequired,
        Partial
    }
}
