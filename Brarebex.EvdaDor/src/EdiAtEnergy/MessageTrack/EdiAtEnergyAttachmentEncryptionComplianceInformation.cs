/*
 * Pairs a document number with the symmetric algorithm its payload was encrypted with, given both
 * as an identifier and as a name; every value is set in the constructor and never changes
 * afterwards.
 */
namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// Represents compliance information for the encryption of one attachment in EDI@Energy profile.
    /// </summary>
    public class EdiAtEnergyAttachmentEncryptionComplianceInformation
    {
        public EdiAtEnergyAttachmentEncryptionComplianceInformation(string documentNumber, string symmetricEncryptionAlgorithmIdentifier, string symmetricEncryptionAlgorithm)
        {
            DocumentNumber = documentNumber;
            // The identifier and the name are kept as passed; nothing checks that they agree or
            // that either one is not null.
            SymmetricEncryptionAlgorithmIdentifier = symmetricEncryptionAlgorithmIdentifier;
            SymmetricEncryptionAlgorithm = symmetricEncryptionAlgorithm;
        }

        public string DocumentNumber { get; }

        public string SymmetricEncryptionAlgorithmIdentifier { get; }

        public string SymmetricEncryptionAlgorithm { get; }
    }
}
