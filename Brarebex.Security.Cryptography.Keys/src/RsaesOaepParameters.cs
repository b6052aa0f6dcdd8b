/*
 * Models the RSAES-OAEP parameters as an ASN.1 sequence of up to three tagged fields: hash
 * identifier (tag 0), mask generation function (tag 1) and label (tag 2). The value constructors
 * build the tagged items and copy their arguments straight into the properties. The reader
 * constructor parses the fields through ReadElements, then looks up each property among the parsed
 * items by its tagged type. No defaults are substituted, so any field absent from the encoding
 * leaves its property null. Four shared presets cover SHA-1, SHA-256, SHA-384 and SHA-512.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class RsaesOaepParameters : Asn1Sequence
    {
        /// <summary>
        /// Encodes only the hash identifier, so MaskGenerationFunction and Label stay null for this
        /// preset.
        /// </summary>
        public static readonly RsaesOaepParameters Sha1 =
            new RsaesOaepParameters(Sha1HashAlgorithmIdentifier.Default);

        /// <summary>
        /// The SHA-2 presets pair the hash with an MGF1 built on the same hash OID, giving a
        /// two-field sequence with no label.
        /// </summary>
        public static readonly RsaesOaepParameters Sha256 =
            new RsaesOaepParameters(Sha256HashAlgorithmIdentifier.Default, new Mgf1MaskGenerationFunction(Sha256HashAlgorithmIdentifier.Default.Oid));

        public static readonly RsaesOaepParameters Sha384 =
            new RsaesOaepParameters(Sha384HashAlgorithmIdentifier.Default, new Mgf1MaskGenerationFunction(Sha384HashAlgorithmIdentifier.Default.Oid));

        public static readonly RsaesOaepParameters Sha512 =
            new RsaesOaepParameters(Sha512HashAlgorithmIdentifier.Default, new Mgf1MaskGenerationFunction(Sha512HashAlgorithmIdentifier.Default.Oid));

        /// <summary>
        /// Private, so a sequence holding only the hash field is produced here only through the
        /// Sha1 preset.
        /// </summary>
        private RsaesOaepParameters(RsaHashAlgorithmIdentifier hashAlgorithmIdentifier)
            : base(new Asn1TaggedValue<RsaHashAlgorithmIdentifier>(0, hashAlgorithmIdentifier))
        {
            HashAlgorithmIdentifier = hashAlgorithmIdentifier;
        }

        /// <summary>
        /// Writes all three fields in tag order and wraps the arguments as given.
        /// </summary>
        public RsaesOaepParameters(
            RsaHashAlgorithmIdentifier hashAlgorithmIdentifier,
            Mgf1MaskGenerationFunction maskGenerationFunction,
            Asn1RsaesOaepLabelAlgorithmIdentifier labelAlgorithmIdentifier)
            : base(
                  new Asn1TaggedValue<RsaHashAlgorithmIdentifier>(0, hashAlgorithmIdentifier),
                  new Asn1TaggedValue<Mgf1MaskGenerationFunction>(1, maskGenerationFunction),
                  new Asn1TaggedValue<Asn1RsaesOaepLabelAlgorithmIdentifier>(2, labelAlgorithmIdentifier))
        {
            HashAlgorithmIdentifier = hashAlgorithmIdentifier;
            MaskGenerationFunction = maskGenerationFunction;
            Label = labelAlgorithmIdentifier;
        }

        public RsaesOaepParameters(
            RsaHashAlgorithmIdentifier hashAlgorithmIdentifier,
            Mgf1MaskGenerationFunction maskGenerationFunction)
            : base(
                  new Asn1TaggedValue<RsaHashAlgorithmIdentifier>(0, hashAlgorithmIdentifier),
                  new Asn1TaggedValue<Mgf1MaskGenerationFunction>(1, maskGenerationFunction))
        {
            HashAlgorithmIdentifier = hashAlgorithmIdentifier;
            MaskGenerationFunction = maskGenerationFunction;
        }

        public RsaesOaepParameters(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, ReadElements, mode)
        {
            // Each property takes the value of the first item of its tagged type, or null when
            // ReadElements yielded none. The hash item is parsed as a generic algorithm identifier
            // and cast to RsaHashAlgorithmIdentifier here.
            HashAlgorithmIdentifier = (RsaHashAlgorithmIdentifier)base.Items
                .OfType<Asn1TaggedValue<Asn1AlgorithmIdentifier>>()
                .FirstOrDefault()?.Value;

            MaskGenerationFunction = base.Items
                .OfType<Asn1TaggedValue<Mgf1MaskGenerationFunction>>()
                .FirstOrDefault()?.Value;

            Label = base.Items
                .OfType<Asn1TaggedValue<Asn1RsaesOaepLabelAlgorithmIdentifier>>()
                .FirstOrDefault()?.Value;
        }

        public RsaHashAlgorithmIdentifier HashAlgorithmIdentifier { get; }

        public Mgf1MaskGenerationFunction MaskGenerationFunction { get; }

        public Asn1RsaesOaepLabelAlgorithmIdentifier Label { get; }

        /// <summary>
        /// Tries each optional field in tag order 0, 1, 2 and yields only those Asn1Optional.Read
        /// reports as present, so a sequence may carry any subset of the three fields in this
        /// order.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Asn1AlgorithmIdentifier>(0),
                value: out Asn1TaggedValue<Asn1AlgorithmIdentifier> hashIdentifier))
            {
                yield return hashIdentifier;
            }

            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Mgf1MaskGenerationFunction>(1),
                value: out Asn1TaggedValue<Mgf1MaskGenerationFunction> maskGenerationFunction))
            {
                yield return maskGenerationFunction;
            }

            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Asn1RsaesOaepLabelAlgorithmIdentifier>(2),
                value: out Asn1TaggedValue<Asn1RsaesOaepLabelAlgorithmIdentifier> label))
            {
                yield return label;
            }
        }
    }
}
