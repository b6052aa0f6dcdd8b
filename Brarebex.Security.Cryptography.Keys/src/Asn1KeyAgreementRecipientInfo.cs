/*
 * Models the key agreement form of recipient info under constructed context-specific tag 1. Its
 * elements are, in order: version, wrapped originator, optional tag-1 keying material, key
 * encryption algorithm, and the list of encrypted keys. The reading constructor parses them from a
 * stream. The building constructor writes version 3 with a public key originator and pairs each
 * recipient identifier with its encrypted key.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    [Brarebex.Asn1.Primitives.Asn1Identifier(Brarebex.Asn1.Primitives.IdentifierClass.ContextSpecific, Brarebex.Asn1.Primitives.IdentifierType.Constructed, 1)]
    public sealed class Asn1KeyAgreementRecipientInfo : Asn1RecipientInfo
    {
        private readonly Asn1KeyAgreementOriginator _Originator;
        private readonly Asn1TaggedValue<Brarebex.Asn1.Primitives.Asn1OctetString> _UniqueKeyMaterial;
        private readonly Asn1RecipientEncryptedKeys _RecipientEncryptedKeys;

        public KeyEncryptionAlgorithmIdentifier KeyEncryptionAlgorithm { get; }

        public override int Version { get; }

        public IReadOnlyCollection<Asn1RecipientEncryptedKey> EncryptedKeys => _RecipientEncryptedKeys.Items;

        public KeyAgreementOriginator Originator => _Originator.Originator;

        /// <summary>
        /// Null when the optional material was absent, because the tagged wrapper field is then
        /// left null.
        /// </summary>
        public Brarebex.Asn1.Primitives.Asn1OctetString UniqueKeyMaterial => _UniqueKeyMaterial?.Value;

        public Asn1KeyAgreementRecipientInfo(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            Version = RegisterInt32().Value;
            _Originator = Register(r => new Asn1KeyAgreementOriginator(r));
            // The field stays null when no tag-1 element follows the originator, and
            // UniqueKeyMaterial relies on that.
            TryRegister(new Asn1TaggedValueFactory<Brarebex.Asn1.Primitives.Asn1OctetString>(1), out _UniqueKeyMaterial);
            var keyEncryptionAlgorithm = Register(Asn1AlgorithmIdentifier.Read);
            // An unrecognized algorithm fails the parse and reports its OID. A recognized
            // identifier is then cast, so it must be a key encryption algorithm or the cast
            // throws.
            if (keyEncryptionAlgorithm is Asn1UnknownAlgorithmIdentifier unknown) throw new UnsupportedKeyAlgorithmIdentifierException(unknown.ObjectIdentifier);
            KeyEncryptionAlgorithm = (KeyEncryptionAlgorithmIdentifier)keyEncryptionAlgorithm;
            _RecipientEncryptedKeys = Register(r => new Asn1RecipientEncryptedKeys(r));
            Freeze();
        }

        public Asn1KeyAgreementRecipientInfo(PublicKeyKeyAgreementOriginator originator, Brarebex.Asn1.Primitives.Asn1OctetString uniqueKeyMaterial, IEnumerable<(IssuerAndSerialNumberRecipientIdentifier, byte[])> encryptedKeys, KeyEncryptionAlgorithmIdentifier keyEncryptionKeySchemaIdentifier)
        {
            // The integer is registered for the encoding, and the property is set separately to
            // the same value, 3.
            Register(3);
            Version = 3;
            _Originator = Register(new Asn1KeyAgreementOriginator(originator));
            // Null material is left out of the encoding, which keeps the element optional.
            if (uniqueKeyMaterial != null)
            {
                _UniqueKeyMaterial = Register(new Asn1TaggedValue<Brarebex.Asn1.Primitives.Asn1OctetString>(1, uniqueKeyMaterial));
            }
            KeyEncryptionAlgorithm = Register(keyEncryptionKeySchemaIdentifier);
            // Each input pair becomes one encrypted key entry, in the order given.
            _RecipientEncryptedKeys = Register(new Asn1RecipientEncryptedKeys(encryptedKeys.Select(e => new Asn1RecipientEncryptedKey(e.Item1, e.Item2))));
            Freeze();
        }
    }
}
