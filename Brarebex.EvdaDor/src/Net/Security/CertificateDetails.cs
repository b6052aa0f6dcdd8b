using System;

using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.Net.Security
{
    /// <summary>
    /// The identifying details of a certificate that a peer presented or that protected a message.
    /// </summary>
    public class CertificateDetails : ICertificateDetails
    {
        public string Issuer { get; init; }

        public string Subject { get; init; }

        public DateTime ValidFrom { get; init; }

        public DateTime ValidTo { get; init; }

        public string SerialNumber { get; init; }

        public X509CertificateKeyType PublicKeyType { get; init; }

        public int KeySize { get; init; }
    }
}
