namespace Brarebex.Asn1.Primitives
{
    /// <summary>
    /// Universal tag numbers of the ASN.1 types.
    /// </summary>
    public enum Asn1Type
    {
        Sequence = 16
    }
}
