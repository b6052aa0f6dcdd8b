/*
 * Represents a key-agreement originator identified by a subject key identifier. The constructor
 * rejects null, Value exposes the identifier's HexValue, and ToAsn1Object encodes the identifier
 * as an octet string implicitly tagged with number 0.
 */
using System;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class SubjectKeyIdentifierKeyAgreementOriginator : KeyAgreementOriginator
    {
        private readonly Asn1OctetString _SubjectKeyIdentifier;

        public string Value => _SubjectKeyIdentifier.HexValue;

        public SubjectKeyIdentifierKeyAgreementOriginator(Asn1OctetString subjectKeyIdentifier)
        {
            _SubjectKeyIdentifier = subjectKeyIdentifier ?? throw new ArgumentNullException(nameof(subjectKeyIdentifier));
        }

        internal override Asn1Object ToAsn1Object() => new Asn1ImplicitTaggedValue<Asn1OctetString>(0, _SubjectKeyIdentifier);
    }
}
