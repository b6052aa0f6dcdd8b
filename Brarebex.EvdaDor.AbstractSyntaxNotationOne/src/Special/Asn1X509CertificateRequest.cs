/*
 * Represents a certificate signing request made of request info, signature algorithm and
 * signature. It can be parsed from binary or PEM text, or built and signed from a request info and
 * a key. Signing encodes the request info and signs those bytes with RSA or ECDSA. Validation
 * re-encodes the parsed request info and checks the stored signature against the RSA key it
 * carries. Both paths rely on the request info encoding to the very bytes that were signed.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    public class Asn1X509CertificateRequest : Asn1Sequence
    {
        private readonly Asn1BitString _Signature;

        public Asn1X509CertificateRequest(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            RequestInfo = Register(r => new Asn1X509CertificateRequestInfo(r, Asn1IdentifierValidation.StrictValidation));
            SignatureAlgorithm = Register(r => Asn1AlgorithmIdentifier.Read(reader));
            _Signature = Register(r => new Asn1BitString(r, Asn1IdentifierValidation.StrictValidation, false));

            Freeze();
        }

        /// <summary>
        /// The request info and algorithm are registered first, so the parts sit in their encoded
        /// order. The signature is then computed over the saved encoding of that same request info
        /// object and registered last.
        /// </summary>
        public Asn1X509CertificateRequest(Asn1X509CertificateRequestInfo requestInfo, HashAlgorithmIdentifier hashAlgorithm, AsymmetricAlgorithm encryptionAlgorithm)
        {
            RequestInfo = Register(requestInfo);
            SignatureAlgorithm = Register(hashAlgorithm);

            var signature = CreateSignature(requestInfo, hashAlgorithm, encryptionAlgorithm);

            _Signature = Register(new Asn1BitString(0x00, signature));

            Freeze();
        }

        public Asn1X509CertificateRequestInfo RequestInfo { get; }

        public Asn1AlgorithmIdentifier SignatureAlgorithm { get; }

        public byte[] GetSignature()
        {
            return _Signature.GetValue();
        }

        /// <summary>
        /// Uses the same line-by-line PEM handling as the certificate reader, but with the
        /// certificate request markers. If the first line does not match exactly, an Asn1Exception
        /// is thrown.
        /// </summary>
        public static Asn1X509CertificateRequest FromBase64(byte[] rawData)
        {
            using (var source = new MemoryStream(rawData))
            {
                using (TextReader textReader = new StreamReader(source))
                {
                    using (var sink = new MemoryStream())
                    {

                        if (textReader.ReadLine() != "-----BEGIN CERTIFICATE REQUEST-----")
                        {
                            throw new Asn1Exception("CertificateRequest is not Base64 encoded");
                        }

                        string currentBase64Line = textReader.ReadLine();

                        while ((currentBase64Line != null) && (currentBase64Line != "-----END CERTIFICATE REQUEST-----"))
                        {
                            var currentBinaryValue = Convert.FromBase64String(currentBase64Line);

                            sink.Write(currentBinaryValue, 0, currentBinaryValue.Length);

                            currentBase64Line = textReader.ReadLine();
                        }

                        sink.Seek(0, SeekOrigin.Begin);

                        return new Asn1X509CertificateRequest(new BinaryReader(sink));
                    }
                }
            }
        }

        /// <summary>
        /// Signs the saved encoding of the request info with the given hash. RSA uses PKCS#1 v1.5
        /// padding, and any key that is neither RSA nor ECDSA raises ArgumentOutOfRangeException.
        /// </summary>
        private static byte[] CreateSignature(Asn1Object requestInfo, HashAlgorithmIdentifier hashAlgorithm, AsymmetricAlgorithm encryptionAlgorithm)
        {
            var signedData = requestInfo.Save();

            switch (encryptionAlgorithm)
            {
                case RSA rsa:
                    return rsa.SignData(signedData, hashAlgorithm.HashAlgorithmName, RSASignaturePadding.Pkcs1);
                case ECDsa ecdsa:
                    // SignData gives r and s side by side; the request carries them as a DER
                    // sequence of two integers, each kept positive by a leading zero byte.
                    var signature = ecdsa.SignData(signedData, hashAlgorithm.HashAlgorithmName);
                    // For a P-256 key, SignData returns 64 bytes, so half is 32. Each integer is
                    // then built from 33 bytes: a zero byte followed by the 32 bytes of r or of s.
                    int half = signature.Length / 2;
                    return new Asn1Sequence<Asn1Integer>(
                        new Asn1Integer(new byte[1].Concat(signature.Take(half)).ToArray()),
                        new Asn1Integer(new byte[1].Concat(signature.Skip(half)).ToArray())).Save();
                default:
                    throw new ArgumentOutOfRangeException(nameof(encryptionAlgorithm));
            }
        }

        /// <summary>
        /// Checks the request as RSA only. The public key bytes from the request info are parsed as
        /// an RSA public key, and its modulus and exponent are imported into an RSACng instance.
        /// </summary>
        public bool Validate()
        {
            Asn1X509CertificateRequestInfo info = RequestInfo;

            Asn1RsaPublicKey publicKey;
            using (MemoryStream pkStream = new MemoryStream(info.GetPublicKey()))
            {
                publicKey = new Asn1RsaPublicKey(new BinaryReader(pkStream));
            }

            RSAParameters rsaParameters = new RSAParameters()
            {
                Exponent = publicKey.GetExponent(),
                Modulus = publicKey.GetModulus()
            };

            using (RSACng rsaEncryption = new RSACng())
            {
                rsaEncryption.ImportParameters(rsaParameters);

                // The request info is re-encoded and verified with PKCS#1 v1.5 padding. The hash
                // comes from the signature algorithm when that is a HashAlgorithmIdentifier;
                // otherwise SHA-256 is assumed.
                byte[] data = info.Save();

                return rsaEncryption.VerifyData(
                    data,
                    GetSignature(),
                    (SignatureAlgorithm as HashAlgorithmIdentifier)?.HashAlgorithmName ?? HashAlgorithmName.SHA256,
                    RSASignaturePadding.Pkcs1);
            }
        }
    }
}
