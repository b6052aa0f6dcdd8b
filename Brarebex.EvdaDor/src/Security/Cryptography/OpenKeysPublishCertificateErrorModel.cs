using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents an OpenKeys publish certificate exception and provides additional details.
    /// </summary>
    public class OpenKeysPublishCertificateErrorModel
    {
        /// <summary>
        /// The certificate that could not be published to OpenKeys.
        /// </summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// The HTTP status code that was returned from OpenKeys.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; }

        /// <summary>
        /// The HTTP status description that was returned from OpenKeys.
        /// </summary>
        public string HttpStatusDescription { get; }

        /// <summary>
        /// The OpenKeys error code, if OpenKeys returned one.
        /// </summary>
        public OpenKeysPublishCertificateErrorCode? OpenKeysErrorCode { get; }

        /// <summary>
        /// The collection of X509 chain status flags, if OpenKeys returned any.
        /// </summary>
        public IEnumerable<X509ChainStatusFlags> OpenKeysCertificateErrors { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenKeysPublishCertificateErrorModel"/> class.
        /// </summary>
        public OpenKeysPublishCertificateErrorModel(X509Certificate2 certificate,
            HttpStatusCode httpStatusCode,
            string httpStatusDescription,
            OpenKeysPublishCertificateErrorCode? openKeysErrorCode,
            IEnumerable<X509ChainStatusFlags> openKeysCertificateErrors)
        {
            if (certificate == null)
            {
                // Both explicit checks run before any assignment, so the ?? throws below never
                // fire.
                throw new ArgumentNullException("certificate");
            }

            if (httpStatusDescription == null)
            {
                throw new ArgumentNullException("httpStatusDescription");
            }

            Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
            HttpStatusCode = httpStatusCode;
            HttpStatusDescription = httpStatusDescription ?? throw new ArgumentNullException(nameof(httpStatusDescription));
            OpenKeysErrorCode = openKeysErrorCode;
            // A null sequence means OpenKeys reported no certificate errors.
            OpenKeysCertificateErrors = openKeysCertificateErrors;
        }
    }
}
