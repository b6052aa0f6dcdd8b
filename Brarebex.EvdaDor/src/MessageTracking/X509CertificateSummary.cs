/*
 * Holds a snapshot of an X.509 certificate's thumbprint, issuer, subject, serial number, validity
 * window, key type and key size as plain values. Instances come either from the JSON constructor,
 * which stores the values as given, or from FromX509Certificate2, which reads them from an
 * X509Certificate2. The explicit cast simply forwards to that method.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Newtonsoft.Json;
namespace Brarebex.EvdaDor.MessageTracking
{
    public class X509CertificateSummary : ICertificateDetails
    {
        public string Thumbprint { get; }
        /// <inheritdoc />
        public string Issuer { get; }
        /// <inheritdoc />
        public string Subject { get; }
        /// <inheritdoc />
        public DateTime ValidFrom { get; }
        /// <inheritdoc />
        public DateTime ValidTo { get; }
        /// <inheritdoc />
        public string SerialNumber { get; }
        /// <inheritdoc />
        public X509CertificateKeyType PublicKeyType { get; }
        /// <inheritdoc />
        public int KeySize { get; }

        /// <summary>
        /// Stores every value unchanged without validation, so null strings are accepted.
        /// </summary>
        [JsonConstructor]
        public X509CertificateSummary(string thumbprint, string issuer, string subject, DateTime validFrom, DateTime validTo, string serialNumber, X509CertificateKeyType publicKeyType, int keySize)
        {
            Thumbprint = thumbprint;
            Issuer = issuer;
            Subject = subject;
            ValidFrom = validFrom;
            ValidTo = validTo;
            SerialNumber = serialNumber;
            PublicKeyType = publicKeyType;
            KeySize = keySize;
        }

        public static X509CertificateSummary FromX509Certificate2(X509Certificate2 certificate)
        {
            // A null certificate yields null rather than an exception, so the explicit cast also
            // maps null to null.
            if (certificate == null)
            {
                return null;
            }

            var keyType = certificate.GetKeyType();
            AsymmetricAlgorithm publicKey;

            // Only RSA and ECDSA keys are read to learn their size; any other key type leaves
            // publicKey null, and the try block then falls back to 256 bits.
            switch (keyType)
            {
                case X509CertificateKeyType.Rsa:
                    publicKey = certificate.GetRSAPublicKey();
                    break;
                case X509CertificateKeyType.Ecdsa:
                    publicKey = certificate.GetECDsaPublicKey();
                    break;
                default:
                    publicKey = null;
                    break;
            }

            try
            {
                // Fall back to a size of 256 if the public key could not be extracted
                var keySize = publicKey?.KeySize ?? 256;

                return new X509CertificateSummary(certificate.Thumbprint, certificate.Issuer, certificate.Subject, certificate.NotBefore, certificate.NotAfter, certificate.SerialNumber, keyType, keySize);
            }
            finally
            {
                // The extracted key object is disposed in finally so it is released even if
                // building the summary throws; only its KeySize is kept.
                publicKey?.Dispose();
            }
        }
        public static explicit operator X509CertificateSummary(X509Certificate2 certificate)
        {
            return FromX509Certificate2(certificate);
        }
    }
}
