/*
 * Base for originator kinds, each supplying its own ASN.1 encoding through ToAsn1Object.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public abstract class KeyAgreementOriginator
    {
        protected KeyAgreementOriginator()
        {
        }

        internal abstract Asn1Object ToAsn1Object();
    }
}
