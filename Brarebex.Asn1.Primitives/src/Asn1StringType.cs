/*
 * Enumerates ASN.1 character string kinds, with None as the first, zero value.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum Asn1StringType
    {
        None,
        BmpString,
        UniversalString,
        VideoTexString,
        VisibleString,
        PrintableString,
        Utf8String,
        IA5String,
        GraphicString
    }
}
