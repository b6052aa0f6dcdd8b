/*
 * Models one signer's record in a signed message: version, issuer and serial number, digest
 * algorithm, optional signed attributes, signature algorithm, signature bytes and optional
 * unsigned attributes. It is either parsed from a stream through ReadElements or built from parts
 * through Encode. Both constructors then run AnalyzeContent, which fills the typed properties by
 * searching the item list by type rather than by position. The two paths wrap the attribute sets
 * differently, as tagged values from Encode and as bare sets from ReadElements, and AnalyzeContent
 * accepts both forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class SignerInfo : Asn1Sequence
    {
        public SignerInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, ReadElements, mode)
        {
            AnalyzeContent();
        }

        /// <summary>
        /// waitingForSignedAttributes matters only when signedAttributes is null. In that case
        /// Asn1MissingElement.Default takes the slot between the two algorithm identifiers.
        /// </summary>
        public SignerInfo(
            Asn1IssuerAndSerialNumber issuerAndSerialNumber,
            Asn1AlgorithmIdentifier digestAlgorithmIdentifier,
            Asn1AlgorithmIdentifier digestEncryptionAlgorithmIdentifier,
            byte[] signature = null,
            IEnumerable<MessageAttribute> signedAttributes = null,
            IEnumerable<MessageAttribute> unsignedAttributes = null,
            bool waitingForSignedAttributes = false)
            : base(Encode(issuerAndSerialNumber, digestAlgorithmIdentifier, digestEncryptionAlgorithmIdentifier, signature, signedAttributes, unsignedAttributes, waitingForSignedAttributes))
        {
            AnalyzeContent();
        }

        /// <summary>
        /// All of these are set only by AnalyzeContent, so they reflect the item list as it was at
        /// construction.
        /// </summary>
        public Asn1Integer Version { get; private set; }
        public Asn1IssuerAndSerialNumber IssuerAndSerialNumber { get; private set; }
        public HashAlgorithmIdentifier DigestAlgorithmIdentifier { get; private set; }
        public Asn1AlgorithmIdentifier DigestEncryptionAlgorithmIdentifier { get; private set; }

        public AuthenticatedAttributes AuthenticatedAttributes { get; private set; }
        public UnauthenticatedAttributes UnauthenticatedAttributes { get; private set; }

        public Asn1OctetString EncryptedData { get; private set; }

        /// <summary>
        /// Yields items in record order, always starting with version 1.
        /// </summary>
        private static IEnumerable<Asn1Object> Encode(
            Asn1IssuerAndSerialNumber issuerAndSerialNumber,
            Asn1AlgorithmIdentifier digestAlgorithmIdentifier,
            Asn1AlgorithmIdentifier digestEncryptionAlgorithmIdentifier,
            byte[] signature,
            IEnumerable<MessageAttribute> signedAttributes,
            IEnumerable<MessageAttribute> unsignedAttributes,
            bool waitingForSignedAttributes)
        {
            yield return new Asn1Integer(1);
            yield return issuerAndSerialNumber;
            yield return digestAlgorithmIdentifier;

            // A non-null but empty signedAttributes still yields a tag-0 wrapper around an empty
            // set. OfType drops any attribute that is not an Asn1Object.
            if (signedAttributes != null)
            {
                yield return new Asn1ImplicitTaggedValue<AuthenticatedAttributes>(0, new AuthenticatedAttributes(signedAttributes.OfType<Asn1Object>().ToArray()));
            }
            else if (waitingForSignedAttributes)
            {
                yield return Asn1MissingElement.Default;
            }

            yield return digestEncryptionAlgorithmIdentifier;

            // A null signature puts Asn1MissingElement.Default in the signature slot instead of an
            // octet string.
            if (signature != null)
            {
                yield return new Asn1OctetString(signature);
            }
            else
            {
                yield return Asn1MissingElement.Default;
            }

            if (unsignedAttributes != null)
            {
                Asn1Object[] items = unsignedAttributes.OfType<Asn1Object>().ToArray();
                // Unlike signed attributes, an empty unsigned collection yields nothing, so no
                // empty tag-1 element is produced.
                if (items.Length > 0)
                {
                    yield return new Asn1ImplicitTaggedValue<UnauthenticatedAttributes>(1, new UnauthenticatedAttributes(items));
                }
            }
        }

        /// <summary>
        /// Looks items up by type, so it works for the item lists from both ReadElements and
        /// Encode.
        /// </summary>
        private void AnalyzeContent()
        {
            // First throws InvalidOperationException when no item of the type exists. Because
            // OfType skips nulls, passing a null issuerAndSerialNumber to the building constructor
            // fails on the next line.
            Version = Items.OfType<Asn1Integer>().First();
            IssuerAndSerialNumber = Items.OfType<Asn1IssuerAndSerialNumber>().First();
            // Takes the first HashAlgorithmIdentifier in item order. First throws if there is
            // none.
            DigestAlgorithmIdentifier = Items.OfType<HashAlgorithmIdentifier>().First();
            // Takes the second Asn1AlgorithmIdentifier in item order, which relies on the digest
            // identifier counting as the first. With fewer than two, First throws.
            DigestEncryptionAlgorithmIdentifier = Items.OfType<Asn1AlgorithmIdentifier>().Skip(1).First();

            // The tagged wrapper produced by Encode is checked first. The bare
            // AuthenticatedAttributes yielded by ReadElements is the fallback. An empty set is
            // used when neither exists, so the property is never null.
            var taggedAuthenticatedAttributes = Items.OfType<Asn1ImplicitTaggedValue<AuthenticatedAttributes>>().FirstOrDefault();
            if (taggedAuthenticatedAttributes != null)
            {
                this.AuthenticatedAttributes = taggedAuthenticatedAttributes.Content;
            }

            if (this.AuthenticatedAttributes == null)
            {
                this.AuthenticatedAttributes = Items.OfType<AuthenticatedAttributes>().FirstOrDefault() ?? new AuthenticatedAttributes(Array.Empty<Asn1Object>());
            }

            // Uses the same lookup order for unsigned attributes: tagged wrapper, then bare set,
            // then a new empty set. The property is therefore never null.
            this.UnauthenticatedAttributes = Items.OfType<Asn1ImplicitTaggedValue<UnauthenticatedAttributes>>().FirstOrDefault()?.Content ?? Items.OfType<UnauthenticatedAttributes>().FirstOrDefault() ?? new UnauthenticatedAttributes(Array.Empty<Asn1Object>());
            // Null when no Asn1OctetString item exists, for example when it was built with a null
            // signature and no other octet string is present.
            this.EncryptedData = Items.OfType<Asn1OctetString>().FirstOrDefault();
        }

        /// <summary>
        /// Reads the fields in fixed order. The two attribute sets are optional and are detected by
        /// peeking for context-specific tags 0 and 1 without consuming input.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1Integer(reader);

            yield return new Asn1IssuerAndSerialNumber(reader);

            yield return Asn1AlgorithmIdentifier.Read(reader);

            Identifier authAttributesIdentifier = reader.PeekIdentifier();
            if (authAttributesIdentifier.Class == IdentifierClass.ContextDependent && authAttributesIdentifier.Number == 0)
            {
                yield return new AuthenticatedAttributes(reader);
            }

            yield return Asn1AlgorithmIdentifier.Read(reader);

            // The signature is always read on this path, whereas Encode may leave it missing.
            yield return new Asn1OctetString(reader);

            Identifier unauthAttributesIdentifier = reader.PeekIdentifier();
            if (unauthAttributesIdentifier.Class == IdentifierClass.ContextDependent && unauthAttributesIdentifier.Number == 1)
            {
                yield return new UnauthenticatedAttributes(reader);
            }
        }
    }
}
