using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents an exception which occurs when a certificate could not be
    /// published to OpenKeys.
    /// </summary>
    public class OpenKeysPublishCertificateException : Exception
    {
        /// <summary>
        /// The certificate that could not be published.
        /// </summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// The HTTP status code associated with the exception.
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="OpenKeysPublishCertificateException"/>.
        /// </summary>
        public OpenKeysPublishCertificateException(X509Certificate2 certificate, HttpStatusCode statusCode, string message) : base(message)
        {
            // Neither the certificate nor the message is checked for null here; derived types
            // inherit this.
            Certificate = certificate;
            StatusCode = statusCode;
        }
    }
}
