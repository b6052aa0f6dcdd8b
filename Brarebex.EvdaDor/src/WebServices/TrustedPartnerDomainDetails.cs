using System.Collections.Generic;

using Brarebex.EvdaDor.Trust;
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Contains data to create or update a trusted domain.
    /// </summary>
    public class TrustedPartnerDomainDetails : TrustedPartnerDetails
    {
        /// <summary>
        /// Gets or sets the name of the domain.
        /// </summary>
        /// <value>The name of the domain.</value>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets the level of trust for this domain.
        /// </summary>
        /// <value>The level of trust.</value>
        public int TrustLevel { get; set; }

        /// <summary>
        /// Gets or sets the gravity for this domain.
        /// </summary>
        /// <value>The gravity.</value>
        public int Gravity { get; set; }

        /// <summary>
        /// Gets or sets the connection security requirement.
        /// </summary>
        /// <value>The connection security requirement.</value>
        public DomainConnectionSecurityRequirement ConnectionSecurityRequirement { get; set; }

        /// <summary>
        /// Gets or sets a list of assiciated certificates.
        /// </summary>
        /// <value>The associated certificates.</value>
        public IList<SerializedKeyEntry> AssociatedCertificates { get; set; }

        /// <summary>
        /// Gets or sets the trusted subnets.
        /// </summary>
        public IList<string> TrustedSubnets { get; set; }
    }
}
