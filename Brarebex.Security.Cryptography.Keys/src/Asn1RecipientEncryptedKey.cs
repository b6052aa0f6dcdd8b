using System;
using System.Collections.Generic;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// One recipient of a key agreement: issuer and serial number or an implicit [0] key
    /// identifier, followed by the encrypted key.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1RecipientEncryptedKey : Asn1Sequence
    {
        /// <summary>
        /// Choice order: an issuer-and-serial SEQUENCE, otherwise an implicit [0] key identifier.
        /// </summary>
        private static readonly IAsn1Factory[] _RecipientFactories =
        {
            Asn1Factory<Asn1IssuerAndSerialNumber>.Default,
            new Asn1ImplicitTaggedValueFactory<Asn1SubjectKeyRecipientKeyIdentifier>(0)
        };

        private readonly Lazy<byte[]> _EncryptedKey;

        public Asn1RecipientEncryptedKey(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            var recipient = RegisterChoice(_RecipientFactories);
            // With only two factories, anything that is not issuer-and-serial is the [0] form, so
            // this cast holds.
            RecipientIdentifier = recipient is Asn1IssuerAndSerialNumber issuerAndSerialNumber
                ? new IssuerAndSerialNumberRecipientIdentifier(issuerAndSerialNumber)
                : (RecipientIdentifier)new SubjectKeyRecipientIdentifier((Asn1SubjectKeyRecipientKeyIdentifier)recipient);
            // The encrypted key follows the recipient choice and ends the sequence.
            _EncryptedKey = RegisterOctetString();
            Freeze();
        }

        public Asn1RecipientEncryptedKey(RecipientIdentifier recipientIdentifier, byte[] encryptedKey)
        {
            RecipientIdentifier = recipientIdentifier;
            // The identifier encodes itself, so the choice form is whatever recipientIdentifier
            // produces.
            Register(recipientIdentifier.ToAsn1Object());
            _EncryptedKey = RegisterOctetString(encryptedKey);
            Freeze();
        }

        public RecipientIdentifier RecipientIdentifier { get; }

        public byte[] EncryptedKey => _EncryptedKey.Value;
    }

    /// <summary>
    /// The SEQUENCE OF recipient encrypted keys of a key agreement recipient.
    /// </summary>
    public class Asn1RecipientEncryptedKeys : Asn1Sequence<Asn1RecipientEncryptedKey>
    {
        /// <summary>
        /// Items are read with the item class's default mode.
        /// </summary>
        public Asn1RecipientEncryptedKeys(BinaryReader reader)
            : base(reader, r => new Asn1RecipientEncryptedKey(r))
        {
        }

        public Asn1RecipientEncryptedKeys(IEnumerable<Asn1RecipientEncryptedKey> items)
            : base(items)
        {
        }
    }
}
