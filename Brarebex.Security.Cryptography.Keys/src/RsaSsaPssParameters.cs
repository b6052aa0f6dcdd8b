/*
 * Models the RSASSA-PSS parameters as an ASN.1 sequence of up to four optional tagged fields: hash
 * identifier, mask generation function, salt length and trailer field. Both constructors first
 * fill the base sequence's items, through Encode when building from values or through ReadElements
 * when parsing. Each then calls Analyze, which turns those items into the typed properties. A
 * field missing from the sequence leaves its property at the default Analyze sets, so all four
 * properties have a value even when the encoding omits every field.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class RsaSsaPssParameters : Asn1Sequence
    {
        /// <summary>
        /// Null arguments are left out of the encoding rather than written. For example, new
        /// RsaSsaPssParameters(null, null, 32) produces a sequence holding only tag 2. After
        /// Analyze, SaltLength is 32, while the hash identifier, mask function and trailer field
        /// keep their defaults.
        /// </summary>
        public RsaSsaPssParameters(
            RsaHashAlgorithmIdentifier hashAlgorithmIdentifier,
            Mgf1MaskGenerationFunction maskGenerationFunction,
            int? saltLength = default,
            int? trailerField = default)
            : base(Encode(hashAlgorithmIdentifier, maskGenerationFunction, saltLength, trailerField))
        {
            // Analyze must run after the base constructor has stored the items, because it reads
            // them back through base.Items.
            Analyze();
        }

        /// <summary>
        /// Parses an encoded sequence with ReadElements supplying its fields, then derives the
        /// properties the same way the value constructor does.
        /// </summary>
        public RsaSsaPssParameters(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, ReadElements, mode)
        {
            Analyze();
        }

        public RsaHashAlgorithmIdentifier HashAlgorithmIdentifier { get; private set; }

        public Mgf1MaskGenerationFunction MaskGenerationFunction { get; private set; }

        public int SaltLength { get; private set; }

        public int TrailerField { get; private set; }

        /// <summary>
        /// Yields one tagged element for each non-null argument, in tag order 0 to 3, which is the
        /// order ReadElements expects when the encoding is read back.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Asn1Object> Encode(
            RsaHashAlgorithmIdentifier hashAlgorithmIdentifier,
            Mgf1MaskGenerationFunction maskGenerationFunction,
            int? saltLength,
            int? trailerField)
        {
            if (hashAlgorithmIdentifier != null)
                yield return new Asn1TaggedValue<RsaHashAlgorithmIdentifier>(0, hashAlgorithmIdentifier);

            if (maskGenerationFunction != null)
                yield return new Asn1TaggedValue<Mgf1MaskGenerationFunction>(1, maskGenerationFunction);

            if (saltLength != null)
                yield return new Asn1TaggedValue<Asn1Integer>(2, new Asn1Integer(saltLength.Value));

            if (trailerField != null)
                yield return new Asn1TaggedValue<Asn1Integer>(3, new Asn1Integer(trailerField.Value));
        }

        /// <summary>
        /// Resets all four properties to defaults, then overwrites each one for which a tagged item
        /// with the matching tag number is present. Items with other tag numbers are ignored, and
        /// if a tag occurred twice the later item would win.
        /// </summary>
        private void Analyze()
        {
            HashAlgorithmIdentifier = Sha1HashAlgorithmIdentifier.Default;
            MaskGenerationFunction = Mgf1MaskGenerationFunction.Default;
            SaltLength = 20;
            TrailerField = 1;

            foreach (var item in base.Items.OfType<IAsn1TaggedValue>())
            {
                switch (item.TagNumber)
                {
                    case 0:
                        HashAlgorithmIdentifier = (RsaHashAlgorithmIdentifier)item.Value;
                        break;

                    case 1:
                        MaskGenerationFunction = (Mgf1MaskGenerationFunction)item.Value;
                        break;

                    case 2:
                        // Salt length and trailer field arrive as Asn1Integer values and are
                        // narrowed to int with an explicit cast.
                        SaltLength = (int)((Asn1Integer)item.Value).Value;
                        break;

                    case 3:
                        TrailerField = (int)((Asn1Integer)item.Value).Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Each field is optional, so each Asn1Optional.Read call is tried in turn, and only the
        /// fields it reports as present are yielded. The order is tags 0 to 3, matching the order
        /// Encode writes them.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Asn1AlgorithmIdentifier>(0),
                value: out Asn1TaggedValue<Asn1AlgorithmIdentifier> hashIdentifier))
                yield return hashIdentifier;

            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Mgf1MaskGenerationFunction>(1),
                value: out Asn1TaggedValue<Mgf1MaskGenerationFunction> maskGenerationFunction))
                yield return maskGenerationFunction;

            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Asn1Integer>(2),
                value: out Asn1TaggedValue<Asn1Integer> saltLength))
                yield return saltLength;

            if (Asn1Optional.Read(
                reader: reader,
                asn1Factory: new Asn1TaggedValueFactory<Asn1Integer>(3),
                value: out Asn1TaggedValue<Asn1Integer> trailerField))
                yield return trailerField;
        }
    }
}
