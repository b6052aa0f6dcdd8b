/*
 * Serializable GlobalSign provider settings. ConvertToConfigurationElement copies username,
 * password, profile, product code, validity and pseudo prefix as they are, with no override
 * conversion.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    [Serializable]
    public class GlobalSignCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string ProfileId { get; set; }

        public GlobalSignProductCode ProductCode { get; set; }

        public int ValidityInYears { get; set; }

        public string PseudoPrefix { get; set; }
    }
}
