/*
 * Identifies a recipient by subject key identifier rather than by issuer and serial number. It
 * wraps a parsed Asn1SubjectKeyRecipientKeyIdentifier and passes through its key identifier bytes
 * and optional date. It encodes itself as that structure implicitly tagged with number 0.
 */
using System;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class SubjectKeyRecipientIdentifier : RecipientIdentifier, IRecipientIdentifier
    {
        private readonly Asn1SubjectKeyRecipientKeyIdentifier _SubjectKeyIdentifier;

        /// <summary>
        /// Always null, because this recipient kind carries no issuer and serial number. It is
        /// reachable only through the IRecipientIdentifier interface.
        /// </summary>
        Asn1IssuerAndSerialNumber IRecipientIdentifier.IssuerAndSerialNumber => null;

        public byte[] SubjectKeyIdentifier => _SubjectKeyIdentifier.SubjectKeyIdentifier;

        public DateTimeOffset? Date => _SubjectKeyIdentifier.Date;

        public SubjectKeyRecipientIdentifier(Asn1SubjectKeyRecipientKeyIdentifier subjectKeyIdentifier)
        {
            _SubjectKeyIdentifier = subjectKeyIdentifier;
        }

        /// <summary>
        /// Tag number 0 is applied implicitly, so the wrapped structure's own identifier is
        /// replaced rather than nested.
        /// </summary>
        public override Asn1Object ToAsn1Object()
        {
            return new Asn1ImplicitTaggedValue<Asn1SubjectKeyRecipientKeyIdentifier>(0, _SubjectKeyIdentifier);
        }
    }
}
