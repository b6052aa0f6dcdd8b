/*
 * Uses an issuer-and-serial-number value as a key agreement originator. ToAsn1Object hands back
 * the same object it was given, unchanged.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class IssuerAndSerialNumberKeyAgreementOriginator : KeyAgreementOriginator
    {
        private readonly Asn1IssuerAndSerialNumber _IssuerAndSerialNumber;

        public IssuerAndSerialNumberKeyAgreementOriginator(Asn1IssuerAndSerialNumber issuerAndSerialNumber)
        {
            _IssuerAndSerialNumber = issuerAndSerialNumber;
        }

        internal override Asn1Object ToAsn1Object() => _IssuerAndSerialNumber;
    }
}
