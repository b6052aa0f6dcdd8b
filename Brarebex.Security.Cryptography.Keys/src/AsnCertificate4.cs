/*
 * Parses an X.509 certificate from binary ASN.1 data, or from a Base64 text block between
 * BEGIN/END CERTIFICATE lines, into three ordered items: the signed body, the signature algorithm
 * identifier and the signature bit string. The accessors read these items back by position. The
 * class builds RSA delegates from the subject public key for verifying, encrypting and decrypting,
 * and each delegate imports the modulus and exponent into a new RSA instance on every call.
 * IsParentOf uses the verify delegate on a child certificate, and conversion to the platform
 * certificate type goes through Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class X509Certificate4 : Asn1Sequence
    {
        public X509Certificate4(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.EnforceConstructed) : base(reader, ReadElements, mode)
        { }

        /// <summary>
        /// ReadElements fixes the item order, so the body is item 0, the algorithm is item 1 and
        /// the signature is item 2; each accessor casts by that position and throws if the order is
        /// different.
        /// </summary>
        public X509CertificateInfo CertificateInfo => (X509CertificateInfo)Items.First();

        public Asn1AlgorithmIdentifier SignatureAlgorithmIdentifier => (Asn1AlgorithmIdentifier)Items.Skip(1).First();

        public byte[] Signature
        {
            get
            {
                Asn1BitString bitString = (Asn1BitString)Items.Skip(2).First();
                return bitString.GetValue();
            }
        }

        /// <summary>
        /// This is a lazy iterator in which each step reads the next element from the shared
        /// reader, so the yields must keep the encoding order: body, algorithm, signature.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            // signed certificate
            yield return new X509CertificateInfo(reader);
            // signature algorithm identifier
            yield return Asn1AlgorithmIdentifier.Read(reader);
            // signature
            yield return new Asn1BitString(reader);
        }

        /// <summary>
        /// The first line must equal the begin marker exactly, so a leading blank line or trailing
        /// spaces make it throw. Reading stops at the end marker or at end of stream, and a missing
        /// end marker is not an error.
        /// </summary>
        public static X509Certificate4 FromBase64(byte[] rawData)
        {
            using (MemoryStream memoryStream = new MemoryStream(rawData))
            using (TextReader textReader = new StreamReader(memoryStream))
            {
                MemoryStream ms = new MemoryStream();
                var start = textReader.ReadLine();
                if (start != "-----BEGIN CERTIFICATE-----")
                    throw new InvalidOperationException("CertificateRequest is not Base64 encoded");

                var line = textReader.ReadLine();
                while (line != null && line != "-----END CERTIFICATE-----")
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        // Each line is decoded on its own, so every line has to be valid Base64 by
                        // itself; a line split inside a four-character group would throw
                        // FormatException.
                        byte[] data = Convert.FromBase64String(line);
                        ms.Write(data, 0, data.Length);
                    }
                    line = textReader.ReadLine();
                }

                // Writing left the position at the end of the decoded bytes, so the stream must be
                // rewound before parsing or the reader would start at end of stream.
                ms.Seek(0, SeekOrigin.Begin);
                using (BinaryReader binaryReader = new BinaryReader(ms))
                    return new X509Certificate4(binaryReader);
            }
        }

        /// <summary>
        /// Expects the bytes to start with the certificate SEQUENCE itself, with no text wrapping.
        /// </summary>
        public static X509Certificate4 FromRawData(byte[] rawData)
        {
            using (MemoryStream memoryStream = new MemoryStream(rawData))
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
                return new X509Certificate4(binaryReader);
        }

        /// <summary>
        /// Picks the algorithm from the subject public key, not from the signature algorithm. Any
        /// key other than RSA throws NotSupportedException. The hash is the given signature
        /// algorithm's, or this certificate's own when none is given.
        /// </summary>
        public Func<byte[], byte[], bool> GetVerifyHashFunction(Asn1AlgorithmIdentifier signatureAlgorithmIdentifier = null)
        {
            Asn1AlgorithmIdentifier publicKeyAlgorithmId = this.CertificateInfo.SubjectPublicKeyInfo.AlgorithmIdentifier;
            if (publicKeyAlgorithmId.Oid == Oids.Algorithms.Rsa)
                return GetRsaVerifyMethod(signatureAlgorithmIdentifier ?? SignatureAlgorithmIdentifier);
            throw new NotSupportedException();
        }

        public Func<byte[], byte[]> GetEncryptFunction()
        {
            Asn1AlgorithmIdentifier publicKeyAlgorithmId = this.CertificateInfo.SubjectPublicKeyInfo.AlgorithmIdentifier;
            if (publicKeyAlgorithmId.Oid == Oids.Algorithms.Rsa)
                return GetRsaMethod((rsa, data) => rsa.Encrypt(data, RSAEncryptionPadding.Pkcs1));
            throw new NotSupportedException();
        }

        public Func<byte[], byte[]> GetDecryptFunction()
        {
            Asn1AlgorithmIdentifier publicKeyAlgorithmId = this.CertificateInfo.SubjectPublicKeyInfo.AlgorithmIdentifier;
            if (publicKeyAlgorithmId.Oid == Oids.Algorithms.Rsa)
                return GetRsaMethod((rsa, data) => rsa.Decrypt(data, RSAEncryptionPadding.Pkcs1));
            throw new NotSupportedException();
        }

        /// <summary>
        /// The public key is parsed once, when the delegate is built, so a malformed key throws
        /// here. The algorithm check runs inside the delegate, so an unsupported signature
        /// algorithm throws only when the delegate is called.
        /// </summary>
        private Func<byte[], byte[], bool> GetRsaVerifyMethod(Asn1AlgorithmIdentifier signatureAlgorithmIdentifier)
        {
            Asn1RsaPublicKey publicKey;
            // The stored public key bytes are themselves an ASN.1 structure, and they are parsed
            // again to get the modulus and exponent.
            byte[] data = this.CertificateInfo.SubjectPublicKeyInfo.PublicKey;
            using (MemoryStream memoryStream = new MemoryStream(data))
                using (BinaryReader binaryReader = new BinaryReader(memoryStream))
                    publicKey = new Asn1RsaPublicKey(binaryReader);


            Func<byte[], byte[], bool> method = (buffer, signature) =>
            {
                using (RSA rsa = RSA.Create())
                {
                    RSAParameters rsaParam = new RSAParameters()
                    {
                        Modulus = publicKey.GetModulus(),
                        Exponent = publicKey.GetExponent(),
                    };
                    rsa.ImportParameters(rsaParam);
                    // Only an RsaHashAlgorithmIdentifier supplies the hash name and padding; any
                    // other identifier type ends in NotSupportedException.
                    if (signatureAlgorithmIdentifier is RsaHashAlgorithmIdentifier hashAlgorithmIdentifier)
                    {
                        // VerifyData hashes the buffer itself, so callers pass the raw signed
                        // bytes and not a digest.
                        return rsa.VerifyData(buffer, signature, hashAlgorithmIdentifier.HashAlgorithmName, hashAlgorithmIdentifier.RsaSignaturePadding);
                    }
                    throw new NotSupportedException($"Algorithm {signatureAlgorithmIdentifier.Oid} is not supported");
                }
            };
            return method;
        }

        /// <summary>
        /// Parses the key the same way as GetRsaVerifyMethod and passes the imported RSA instance
        /// to the caller's operation. The instance is disposed as soon as that operation returns,
        /// so the operation must not keep it.
        /// </summary>
        private Func<byte[], byte[]> GetRsaMethod(Func<RSA, byte[], byte[]> method)
        {
            Asn1RsaPublicKey publicKey;
            byte[] data = this.CertificateInfo.SubjectPublicKeyInfo.PublicKey;
            using (MemoryStream memoryStream = new MemoryStream(data))
                using (BinaryReader binaryReader = new BinaryReader(memoryStream))
                    publicKey = new Asn1RsaPublicKey(binaryReader);


            Func<byte[], byte[]> getRsaMethod = (buffer) =>
            {
                using (RSA rsa = RSA.Create())
                {
                    RSAParameters rsaParam = new RSAParameters()
                    {
                        Modulus = publicKey.GetModulus(),
                        Exponent = publicKey.GetExponent(),
                    };
                    rsa.ImportParameters(rsaParam);
                    byte[] encrypted = method(rsa, buffer);
                    return encrypted;
                }
            };
            return getRsaMethod;
        }

        /// <summary>
        /// Checks the child's signature over its re-encoded body using this certificate's key and the
        /// child's signature algorithm. Save must reproduce the signed bytes exactly, or the check
        /// returns false.
        /// </summary>
        public bool IsParentOf(X509Certificate4 childCertificate)
        {
            var verifySignature = this.GetVerifyHashFunction(childCertificate.SignatureAlgorithmIdentifier);
            return verifySignature(childCertificate.CertificateInfo.Save(), childCertificate.Signature);
        }

        /// <summary>
        /// Delegates to ToX509Certificate2, so the cast re-encodes the certificate through Save.
        /// </summary>
        public static explicit operator System.Security.Cryptography.X509Certificates.X509Certificate2(X509Certificate4 certificate4)
        {
            return certificate4.ToX509Certificate2();
        }
    }

    /// <summary>
    /// Encoded under context-specific constructed tag 0 instead of the universal SEQUENCE tag, and
    /// holds whole certificates as elements.
    /// </summary>
    [Asn1IdentifierAttribute(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 0x00)]
    public class X509Certificate4Collection : Asn1Sequence<X509Certificate4>
    {
        public X509Certificate4Collection(IEnumerable<X509Certificate4> items) : base(items)
        { }

        public X509Certificate4Collection(params X509Certificate4[] items) : base(items)
        { }

        /// <summary>
        /// Each element is parsed as a full certificate from the same reader the collection was
        /// given.
        /// </summary>
        public X509Certificate4Collection(BinaryReader reader) : base(reader, x => new X509Certificate4(reader)) 
        { }
    }

    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public static class X509Certificate4Extensions
    { 
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 ToX509Certificate2(this X509Certificate4 certificate)
        {
            // Save re-encodes the parsed tree, and the platform type then parses those bytes
            // again; each call creates a new X509Certificate2.
            var rawData = certificate.Save();
            var x509 = new System.Security.Cryptography.X509Certificates.X509Certificate2(rawData);
            return x509;
        }
    }
}
