using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a <see cref="HttpStatusCode.BadRequest"/> exception caused by a certificate which
    /// could not be published to the OpenKeys directory.
    /// </summary>
    public class OpenKeysPublishCertificateBadRequestException : OpenKeysPublishCertificateException
    {
        /// <summary>
        /// The error code returned from OpenKeys.
        /// </summary>
        public OpenKeysPublishCertificateErrorCode ErrorCode { get; }

        /// <summary>
        /// The flags tht indicate the reason, the certificate was rejected.
        /// </summary>
        public IEnumerable<X509ChainStatusFlags> CertificateErrors { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="OpenKeysPublishCertificateBadRequestException"/>.
        /// </summary>
        public OpenKeysPublishCertificateBadRequestException(X509Certificate2 certificate, HttpStatusCode statusCode, string message, OpenKeysPublishCertificateErrorCode errorCode, IEnumerable<X509ChainStatusFlags> certificateErrors)
            : base(certificate, statusCode, message)
        {
            // Unlike the failure artefact, ErrorCode is not nullable here, because a bad request
            // always carries an OpenKeys code.
            ErrorCode = errorCode;
            // The sequence is kept as given and may be null.
            CertificateErrors = certificateErrors;
        }
    }
}
