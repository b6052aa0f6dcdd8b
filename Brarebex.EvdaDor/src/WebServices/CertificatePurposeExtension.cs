/*
 * Turns a set of certificate purposes into X.509 key usage flags and extended key usage OIDs for a
 * certificate request.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
    public static class CertificatePurposeExtension
    {
        /// <summary>
        /// ORs each purpose's flag into an accumulator that starts at None. An empty input gives
        /// None, and duplicates change nothing. For example, {EmailSigning, EmailEncryption} gives
        /// DigitalSignature | KeyEncipherment, and unlisted purposes add nothing.
        /// </summary>
        public static X509KeyUsageFlags MapToKeyUsage(this IEnumerable<CertificatePurpose> requiredCertificatesPurposes)
        {
            return requiredCertificatesPurposes.Aggregate(X509KeyUsageFlags.None, (current, purpose) => current | purpose switch
            {
                // According to RFC5280, Chapter 2.2.3 https://tools.ietf.org/html/rfc5280#section-4.2.1.3
                CertificatePurpose.ClientAuthentication => X509KeyUsageFlags.DigitalSignature,
                CertificatePurpose.EmailEncryption => X509KeyUsageFlags.KeyEncipherment,

                // https://serverfault.com/questions/947508/client-certificate-ssl-failing-eku-specifies-server-authentication-not-client
                CertificatePurpose.EmailSigning => X509KeyUsageFlags.DigitalSignature,
                CertificatePurpose.ServerAuthentication => X509KeyUsageFlags.DigitalSignature,
                _ => X509KeyUsageFlags.None
            });
        }

        /// <summary>
        /// Runs lazily, so an unlisted purpose throws InvalidEnumArgumentException only when the
        /// result is enumerated. EmailSigning and EmailEncryption both yield EmailProtection, so
        /// that pair produces two equal OIDs.
        /// </summary>
        public static IEnumerable<Oid> MapToExtendedKeyUsage(this IEnumerable<CertificatePurpose> requiredCertificatesPurposes)
        {
            return requiredCertificatesPurposes.Select(e => e switch
            {
                CertificatePurpose.ClientAuthentication => ExtendedKeyUsages.ClientAuthentication,
                CertificatePurpose.ServerAuthentication => ExtendedKeyUsages.ServerAuthentication,
                CertificatePurpose.EmailEncryption => ExtendedKeyUsages.EmailProtection,
                CertificatePurpose.EmailSigning => ExtendedKeyUsages.EmailProtection,
                _ => throw new InvalidEnumArgumentException(nameof(requiredCertificatesPurposes), (int)e, typeof(CertificatePurpose)),
            });
        }
    }
}
