/*
 * Reads a recipient key identifier sequence from a reader, or builds one from a subject key
 * identifier alone. Fields are registered in sequence order: identifier, optional date, then any
 * further attribute. The object is then frozen, and the values are read through Lazy.Value when
 * the properties are asked.
 */
using System;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// RecipientKeyIdentifier: the subject key identifier and an optional date; a further other
    /// key attribute is kept as read.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1SubjectKeyRecipientKeyIdentifier : Asn1Sequence
    {
        private readonly Lazy<byte[]> _SubjectKeyIdentifier;
        /// <summary>
        /// Stays null in the identifier-only constructor, which never assigns it, so Date then
        /// gives null.
        /// </summary>
        private readonly Lazy<DateTimeOffset> _Date;

        public Asn1SubjectKeyRecipientKeyIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _SubjectKeyIdentifier = RegisterOctetString();
            TryRegister(Asn1TimeType.General, out _Date);
            // Accepts a trailing other key attribute so reading doesn't stop on it. No property
            // exposes it.
            TryRegisterUnknownObject();
            Freeze();
        }

        public Asn1SubjectKeyRecipientKeyIdentifier(byte[] subjectKeyIdentifier)
        {
            _SubjectKeyIdentifier = RegisterOctetString(subjectKeyIdentifier);
            Freeze();
        }

        public byte[] SubjectKeyIdentifier => _SubjectKeyIdentifier.Value;

        public DateTimeOffset? Date => _Date?.Value;
    }
}
