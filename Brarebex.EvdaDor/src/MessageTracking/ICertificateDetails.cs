using System;

using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Identifying details of a certificate as message tracking keeps them.
    /// </summary>
    public interface ICertificateDetails
    {
        string Issuer { get; }

        string Subject { get; }

        DateTime ValidFrom { get; }

        DateTime ValidTo { get; }

        string SerialNumber { get; }

        X509CertificateKeyType PublicKeyType { get; }

        int KeySize { get; }
    }
}
