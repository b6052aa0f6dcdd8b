/*
 * Bundles what the signature of an EDI@Energy message showed: whether a compliant algorithm was
 * used, the digest and signature algorithms each as identifier and name, the signing key's type,
 * curve and length, the certificate chain and the faults its validation found. The constructor
 * copies each argument unchanged into a get-only property, with no null check or validation. The
 * signature fields match those of InboundAs4Message, with the digest algorithm added.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.Common;
using Brarebex.EvdaDor.Net.Security;
using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// Represents compliance information for the signature of a message in EDI@Energy profile.
    /// </summary>
    public class EdiAtEnergySignatureComplianceInformation
    {
        public EdiAtEnergySignatureComplianceInformation(bool signedWithCompliantAlgorithm, string hashAlgorithmIdentifier, string hashAlgorithm,
            string signatureAlgorithmIdentifier, string signatureAlgorithm, X509CertificateKeyType keyType, string curveName, int keyLength,
            IReadOnlyList<CertificateDetails> certificateChain, IReadOnlyCollection<CertificateError> certificateError)
        {
            SignedWithCompliantAlgorithm = signedWithCompliantAlgorithm;
            HashAlgorithmIdentifier = hashAlgorithmIdentifier;
            HashAlgorithm = hashAlgorithm;
            SignatureAlgorithmIdentifier = signatureAlgorithmIdentifier;
            SignatureAlgorithm = signatureAlgorithm;
            KeyType = keyType;
            CurveName = curveName;
            KeyLength = keyLength;
            // Both collections are kept by reference rather than copied, so later changes made
            // through the caller's own mutable reference show up in these properties.
            CertificateChain = certificateChain;
            CertificateError = certificateError;
        }

        public bool SignedWithCompliantAlgorithm { get; }

        public string HashAlgorithmIdentifier { get; }

        public string HashAlgorithm { get; }

        public string SignatureAlgorithmIdentifier { get; }

        public string SignatureAlgorithm { get; }

        public X509CertificateKeyType KeyType { get; }

        public string CurveName { get; }

        public int KeyLength { get; }

        public IReadOnlyList<CertificateDetails> CertificateChain { get; }

        /// <summary>
        /// InboundAs4Message defaults its matching properties to empty arrays, but this constructor
        /// accepts null as well.
        /// </summary>
        public IReadOnlyCollection<CertificateError> CertificateError { get; }
    }
}
