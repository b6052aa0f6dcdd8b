namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Data of <see cref="Channel.ServiceCertificateInvalid"/>. A handler that accepts the certificate
    /// sets <see cref="ValidationResult"/> to null; otherwise it holds the reason for the rejection.
    /// </summary>
    public sealed class ServiceCertificateErrorEventArgs : EventArgs
    {
        public ServiceCertificateErrorEventArgs(X509Certificate2 certificate, bool thumbprintMatches, X509Chain chain)
        {
            Certificate = certificate;
            ThumbprintMatches = thumbprintMatches;
            Chain = chain;
            ValidationResult = thumbprintMatches
                ? "The certificate chain of the server certificate is invalid."
                : "The server certificate is not the expected one.";
        }

        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// True when the certificate is the expected one but its chain is invalid.
        /// </summary>
        public bool ThumbprintMatches { get; }

        public X509Chain Chain { get; }

        public string ValidationResult { get; set; }
    }
}
