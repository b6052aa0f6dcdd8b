/*
 * Bundles what the encryption of an EDI@Energy message showed: whether a compliant algorithm was
 * used, the encryption certificate or only its subject key identifier, the key agreement algorithm
 * as identifier and name, and the key's type, curve and length. The constructor copies each
 * argument unchanged into a get-only property, so nothing is validated or derived and the object
 * can't be altered once built. The symmetric algorithm of the payload sits in the nested
 * Attachment object.
 */
using Brarebex.EvdaDor.Net.Security;
using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// Represents compliance information for the encryption of a message in EDI@Energy profile.
    /// </summary>
    public class EdiAtEnergyEncryptionComplianceInformation
    {
        /// <param name="certificate">The encryption certificate; null where only its subject key identifier is known.</param>
        public EdiAtEnergyEncryptionComplianceInformation(bool encryptedWithCompliantAlgorithm, CertificateDetails certificate, string certificateSubjectKeyIdentifier,
            string keyAgreementAlgorithmIdentifier, string keyAgreementAlgorithm, X509CertificateKeyType keyType, string curveName, int keyLength,
            EdiAtEnergyAttachmentEncryptionComplianceInformation attachment)
        {
            // Arguments are stored as given; neither the compliance flag nor the key length is
            // checked against the algorithm values.
            EncryptedWithCompliantAlgorithm = encryptedWithCompliantAlgorithm;
            Certificate = certificate;
            CertificateSubjectKeyIdentifier = certificateSubjectKeyIdentifier;
            KeyAgreementAlgorithmIdentifier = keyAgreementAlgorithmIdentifier;
            KeyAgreementAlgorithm = keyAgreementAlgorithm;
            KeyType = keyType;
            CurveName = curveName;
            KeyLength = keyLength;
            // A null attachment is accepted, so readers must handle a missing Attachment.
            Attachment = attachment;
        }

        public bool EncryptedWithCompliantAlgorithm { get; }

        public CertificateDetails Certificate { get; }

        public string CertificateSubjectKeyIdentifier { get; }

        public string KeyAgreementAlgorithmIdentifier { get; }

        public string KeyAgreementAlgorithm { get; }

        public X509CertificateKeyType KeyType { get; }

        public string CurveName { get; }

        public int KeyLength { get; }

        public EdiAtEnergyAttachmentEncryptionComplianceInformation Attachment { get; }
    }
}
