/*
 * Concrete ASN.1 SEQUENCE algorithm identifier for any OID; both constructors pass their arguments
 * straight to the base class.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed,
        (int)Asn1Type.Sequence)]
    public class Asn1ArbitraryAlgorithmIdentifier : Asn1AlgorithmIdentifier
    {
        public Asn1ArbitraryAlgorithmIdentifier(OidSlim oid,
            Asn1Object details) : base(oid, details)
        {
        }

        /// <summary>
        /// Overload with no details object, for an identifier given by its OID alone.
        /// </summary>
        public Asn1ArbitraryAlgorithmIdentifier(OidSlim oid) : base(oid)
        {
        }
    }
}
