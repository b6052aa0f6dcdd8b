/*
 * Holds optional S/MIME signature, encryption and RSA padding choices as nullable properties, so
 * each one can stay unset; trusted partner details carry it as their S/MIME preferences.
 */
using Brarebex.Security.Cryptography.Keys;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
    public class SMimeAlgorithms
    {
        public MessageIntegrityCheckAlgorithm? SignatureAlgorithm { set; get; }

        public EncryptionAlgorithm? EncryptionAlgorithm { set; get; }

        public bool? AreAlgorithmsPinned { set; get; }

        public RsaEncryptionPadding? EncryptionPaddingAlgorithm { set; get; }

        public RsaSignaturePadding? SignaturePaddingAlgorithm { set; get; }
    }
}
