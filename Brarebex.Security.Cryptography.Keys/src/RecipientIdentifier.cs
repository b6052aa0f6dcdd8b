/*
 * Abstract base whose subclasses each supply their own ASN.1 encoding.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public abstract class RecipientIdentifier
    {
        public abstract Asn1Object ToAsn1Object();
    }
}
