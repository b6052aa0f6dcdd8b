namespace Brarebex.Asn1.Primitives
{
    public enum Asn1IdentifierValidation
    {
        /// <summary>
        /// None is zero and distinct from an explicit Ignore, so a default setting can be detected.
        /// </summary>
        None,
        Ignore,
        Validate
    }
}
