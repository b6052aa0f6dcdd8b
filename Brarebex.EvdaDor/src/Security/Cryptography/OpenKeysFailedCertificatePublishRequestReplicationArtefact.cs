using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a record of a failed attempt to publish a certificate to 
    /// OpenKeys.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
    [ReplicateOnlyToBridgeheadGatewayRole]
    public class OpenKeysFailedCertificatePublishRequestReplicationArtefact : TenantBound
    {
        /// <summary>
        /// The certificate that failed.
        /// </summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// The HTTP status code returned from OpenKeys.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; }

        /// <summary>
        /// The HTTP status description returned from OpenKeys.
        /// </summary>
        public string HttpStatusDescription { get; }

        /// <summary>
        /// The OpenKeys error code, if OpenKeys returned one.
        /// </summary>
        public OpenKeysPublishCertificateErrorCode? OpenKeysErrorCode { get; }

        /// <summary>
        /// The OpenKeys certificate error flags, if OpenKeys returned any.
        /// </summary>
        public IEnumerable<X509ChainStatusFlags> OpenKeysCertificateErrors { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="OpenKeysFailedCertificatePublishRequestReplicationArtefact"/>.
        /// </summary>
        public OpenKeysFailedCertificatePublishRequestReplicationArtefact(X509Certificate2 certificate,
            HttpStatusCode httpStatusCode,
            string httpStatusDescription,
            int tenantId,
            OpenKeysPublishCertificateErrorCode? openKeysErrorCode = null,
            IEnumerable<X509ChainStatusFlags> openKeysCertificateErrors = null)
            : base(tenantId)
        {
            // Certificate and HttpStatusDescription are required; both optional OpenKeys details
            // may stay null when OpenKeys returned none.
            Certificate = certificate ?? throw new System.ArgumentNullException(nameof(certificate));
            HttpStatusCode = httpStatusCode;
            HttpStatusDescription = httpStatusDescription ?? throw new System.ArgumentNullException(nameof(httpStatusDescription));
            // Null means OpenKeys returned no error code; it does not mean success.
            OpenKeysErrorCode = openKeysErrorCode;
            // Stored as the given enumerable without copying, so a lazy sequence is enumerated
            // each time it is read.
            OpenKeysCertificateErrors = openKeysCertificateErrors;
        }
    }
}
