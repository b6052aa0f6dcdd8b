/*
 * Builds and parses AES-GCM parameters as an ASN.1 SEQUENCE holding a nonce octet string and an
 * optional integer IV length. Each constructor first fills the sequence, either by encoding
 * arguments or by reading from a stream. It then calls Analyze, which reads AesNonce and
 * AesIVLength back out of Items. The IV length is written only when it differs from 12, and it is
 * read back as 12 when absent.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class GcmParameters : Asn1Sequence
    {
        private const int DefaultAesIVLength = 12;

        private const int DefaultNonceSize = 12;

        public GcmParameters(byte[] aesNonce, int aesIVLength = DefaultAesIVLength) : base(Encode(aesNonce, aesIVLength))
        {
            Analyze();
        }

        /// <summary>
        /// The random nonce is always 12 bytes, whatever IV length is requested.
        /// </summary>
        public GcmParameters(int aesIVLength) : base(Encode(GenerateRandomNonce(), aesIVLength))
        {
            Analyze();
        }

        public GcmParameters() : base(EncodeWithDefaultParameters())
        {
            Analyze();
        }

        private static IEnumerable<Asn1Object> EncodeWithDefaultParameters()
        {
            return Encode(GenerateRandomNonce(), DefaultAesIVLength);
        }

        private static byte[] GenerateRandomNonce()
        {
            // The nonce comes from the cryptographic random generator, not from System.Random.
            using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
            {
                byte[] nonce = new byte[DefaultNonceSize];
                randomNumberGenerator.GetBytes(nonce);
                return nonce;
            }
        }

        public GcmParameters(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.IdentifierOnly) : base(reader, ReadElements, mode)
        {
            Analyze();
        }

        public byte[] AesNonce { get; private set; }

        public int AesIVLength { get; private set; }

        /// <summary>
        /// Because this is an iterator, the null and range checks run only when the sequence is
        /// first enumerated, not at the call.
        /// </summary>
        private static IEnumerable<Asn1Object> Encode(byte[] aesNonce, int aesIVLength)
        {
            if (aesNonce == null)
            {
                throw new ArgumentNullException(nameof(aesNonce));
            }
            else if (aesIVLength < DefaultAesIVLength || aesIVLength > 16)
            {
                throw new ArgumentOutOfRangeException(nameof(aesIVLength), aesIVLength, "The IV length must be between 12 and 16");
            }

            yield return new Asn1OctetString(aesNonce);

            // The default length is left out of the encoding. A length of 12 gives a one-element
            // sequence, while 16 adds a second element holding the integer 16.
            if (aesIVLength != DefaultAesIVLength)
            {
                yield return new Asn1Integer(aesIVLength);
            }
        }

        private void Analyze()
        {
            AesNonce = ((Asn1OctetString)Items[0]).GetValue();
            // A sequence holding only the octet string gives AesIVLength 12, which mirrors how
            // Encode omits the default.
            AesIVLength = Items.Count > 1 ? (int)((Asn1Integer)Items[1]).Value : DefaultAesIVLength;
        }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1OctetString(reader);
            // The integer is yielded only when the next element in the stream is one, so a
            // one-element sequence decodes without error.
            if (Asn1Optional.Read(reader, Asn1Factory<Asn1Integer>.Default, out Asn1Integer element))
            {
                yield return element;
            }
        }
    }
}
