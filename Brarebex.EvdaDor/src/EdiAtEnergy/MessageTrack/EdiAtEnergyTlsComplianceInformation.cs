using Brarebex.EvdaDor.Net.Security;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// Represents compliance information for an email that uses TLS in EDI@Energy profile.
    /// </summary>
    public class EdiAtEnergyTlsComplianceInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EdiAtEnergyTlsComplianceInformation"/>class.
        /// </summary>
        /// <param name="endCertificate">
        /// The end certificate of the TLS certificate chain.
        /// </param>
        public EdiAtEnergyTlsComplianceInformation(CertificateDetails endCertificate)
        {
            // The certificate is stored as given and may be null.
            EndCertificate = endCertificate;
        }

        /// <summary>
        /// Gets the end certificate of the TLS certificate chain.
        /// </summary>
        public CertificateDetails EndCertificate { get; }
    }
}
