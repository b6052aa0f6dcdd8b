using System;
using System.Net;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents an exception which occurs when a certificate could not be
    /// retrieved from OpenKeys.
    /// </summary>
    public class OpenKeysGetCertificateException : Exception
    {
        /// <summary>
        /// The email address for which the certificate was requested.
        /// </summary>
        public EmailAddress Address { get; }

        /// <summary>
        /// The status code returned from OpenKeys, if any.
        /// </summary>
        public HttpStatusCode? StatusCode { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="OpenKeysGetCertificateException"/>.
        /// </summary>
        public OpenKeysGetCertificateException(EmailAddress address, HttpStatusCode? statusCode, string message) : base(message)
        {
            // Neither value is checked; StatusCode is null when no HTTP response was received.
            Address = address;
            StatusCode = statusCode;
        }
    }
}
