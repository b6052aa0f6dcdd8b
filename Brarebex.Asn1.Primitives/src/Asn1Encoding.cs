/*
 * Enumerates ASN.1 encoding rule options: Ber, Der and Cer, plus None.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum Asn1Encoding
    {
        None,
        Ber,
        Der,
        Cer
    }
}
