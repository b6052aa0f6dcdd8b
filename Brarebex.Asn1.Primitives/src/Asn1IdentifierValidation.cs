namespace Brarebex.Asn1.Primitives
{
    public enum Asn1IdentifierValidation
    {
        /// <summary>
        /// None is zero and distinct from an explicit Ignore, so a default setting can be detected.
        /// </summary>
        None,
        Ignore,
        Validate,

        /// <summary>
        /// Other names the callers use for the same two meanings: skip the check, or check the
        /// identifier.
        /// </summary>
        Relaxed = Ignore,
        RELAXED = Ignore,
        Loose = Ignore,
        Strict = Validate,
        StrictValidation = Validate,
        Enforce = Validate,
        EnforceConstructed = Validate,
        Assert = Validate,
        FullCheck = Validate,
        Default = Validate,
        AllowDefault = Validate,
        IdentifierOnly = Validate,
        Oid = Validate,
        Universal = Validate,
        Asn1 = Validate,
        ContextDependent = Validate,
        AllowUniversalButProperContext = Validate,
        ConstantValueSkip = Validate,
        PrimitivesAndIndefiniteLength = Validate,
        Tagged = Validate,
        RawCopy = Validate
    }
}
