/*
 * Enumerates ASN.1 time kinds, General and Universal, plus a None value.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum Asn1TimeType
    {
        None,
        General,
        Universal
    }
}
