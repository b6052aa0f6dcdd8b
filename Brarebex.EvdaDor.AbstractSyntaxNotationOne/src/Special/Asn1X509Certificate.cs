/*
 * Reads a complete X.509 certificate: the to-be-signed body, the outer signature algorithm and the
 * signature bit string, in that order, then freezes it. A static helper accepts PEM text, drops
 * the marker lines and decodes the Base64 body into memory. It then parses the resulting bytes
 * through the same constructor.
 */
using System;
using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1X509Certificate : Asn1Sequence
    {
        /// <summary>
        /// The first line must equal the BEGIN marker exactly, with no blank line or trailing space
        /// before it, or an Asn1Exception is thrown. Each line is decoded on its own, so it must be
        /// whole Base64: a 64-character line gives 48 bytes, while a line split inside a
        /// four-character group makes Convert throw a FormatException.
        /// </summary>
        public static Asn1X509Certificate FromBase64(byte[] rawData)
        {
            using (var source = new MemoryStream(rawData))
            {
                using (TextReader textReader = new StreamReader(source))
                {
                    using (var sink = new MemoryStream())
                    {

                        if (textReader.ReadLine() != "-----BEGIN CERTIFICATE-----")
                        {
                            throw new Asn1Exception("Certificate is not Base64 encoded");
                        }

                        string currentBase64Line = textReader.ReadLine();

                        while ((currentBase64Line != null) && (currentBase64Line != "-----END CERTIFICATE-----"))
                        {
                            var currentBinaryValue = Convert.FromBase64String(currentBase64Line);

                            sink.Write(currentBinaryValue, 0, currentBinaryValue.Length);

                            currentBase64Line = textReader.ReadLine();
                        }

                        // Writing leaves the position at the end of the stream. Without this
                        // rewind, the parser would start reading at end of stream.
                        sink.Seek(0, SeekOrigin.Begin);

                        return new Asn1X509Certificate(new BinaryReader(sink));
                    }
                }
            }
        }

        public Asn1X509Certificate(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            // The signature algorithm and signature are read after the whole body, matching their
            // places in the encoded certificate.
            CertificateDetails = Register(r => new Asn1TbsCertificate(r, Asn1IdentifierValidation.StrictValidation));
            SignatureAlgorithm = Register(Asn1AlgorithmIdentifier.Read);
            Signature = Register(r => new Asn1BitString(r, Asn1IdentifierValidation.StrictValidation, false));

            Freeze();
        }

        public Asn1BitString Signature { get; }
        public Asn1AlgorithmIdentifier SignatureAlgorithm { get; }
        public Asn1TbsCertificate CertificateDetails { get; }
    }
}
