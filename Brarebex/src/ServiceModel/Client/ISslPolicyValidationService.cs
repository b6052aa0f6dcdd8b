namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Validates the TLS server certificates of HTTPS connections; the program hands it to the HTTPS channels.
    /// </summary>
    public interface ISslPolicyValidationService
    {
        /// <summary>
        /// Registers a validator for the connections to <paramref name="url"/>. The validator returns
        /// true to accept the certificate, false to reject it, or null to leave the decision to the service.
        /// </summary>
        void AddValidator(string url, Func<Uri, X509Certificate2, X509Chain, SslPolicyErrors, bool?> validator);
    }
}
