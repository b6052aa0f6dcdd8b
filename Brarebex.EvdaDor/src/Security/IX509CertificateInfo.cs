using System;
using System.Collections.Generic;

using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Stored facts of a certificate, as the certificate service hands them out.
    /// </summary>
    public interface IX509CertificateInfo
    {
        string Thumbprint { get; }

        DateTime NotBefore { get; }

        DateTime NotAfter { get; }

        /// <summary>
        /// The DER encoded certificate.
        /// </summary>
        Lazy<byte[]> SerializedCertificate { get; }

        IEnumerable<ISubjectAlternativeName> AlternativeNames { get; }
    }
}
