using System.Collections.Generic;

using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Implementation for the PKCS-9 extension request.
    /// </summary>
    public class Asn1ExtensionRequest: Asn1Sequence
    {
        /// <summary>
        /// This OID identifies the PKCS #9 extension request attribute.
        /// </summary>
        private static readonly Asn1ObjectIdentifier ObjectIdentifier = new Asn1ObjectIdentifier(new OidSlim("1.2.840.113549.1.9.14"));

        /// <summary>
        /// Creates a new instance of the <see cref="Asn1ExtensionRequest"/> class.
        /// </summary>
        /// <param name="extensions">The requested extensions</param>
        public Asn1ExtensionRequest(IEnumerable<Asn1Object> extensions) : base(new Asn1Object[]
        {
            ObjectIdentifier,
            new Asn1Set(new Asn1Object[]
            {
                new Asn1Sequence(extensions)
            })
        })
        {
        }
    }
}
