/*
 * Builds an attribute sequence for the extension request identifier 1.2.840.113549.1.9.14. Its
 * value is a set holding one sequence of the given extensions, in the order given.
 */
using System.Collections.Generic;
using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    public class Asn1ExtensionRequest : Asn1Sequence
    {
        public Asn1ExtensionRequest(IEnumerable<Asn1Object> extensions)
        :base(
            //AttributeType
            ObjectIdentifier,
            //AttributeValue
            new Asn1Set(
                new Asn1Sequence(extensions))
            )
        {
            
        }

        /// <summary>
        /// A static readonly field, so it is initialized before the constructor's base call uses
        /// it.
        /// </summary>
        private static readonly Asn1ObjectIdentifier ObjectIdentifier = new Asn1ObjectIdentifier(new OidSlim("1.2.840.113549.1.9.14"));
    }
}
