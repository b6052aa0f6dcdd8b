using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Provides data for events dealing with a collection of certificates of a tenant.
    /// </summary>
    public class CertificateCollectionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new <see cref="CertificateCollectionEventArgs"/> instance.
        /// </summary>
        /// <param name="tenantId">The id of the tenant.</param>
        /// <param name="certificates">The certificates.</param>
        /// <exception cref="ArgumentNullException"><paramref name="certificates"/> is null</exception>
        public CertificateCollectionEventArgs(int tenantId, IEnumerable<IX509CertificateInfo> certificates)
        {
            TenantId = tenantId;
            // The sequence is materialized once here so that handlers can enumerate it repeatedly
            // without running a lazy query again.
            Certificates = certificates?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(certificates));
        }

        /// <summary>
        /// Gets the id of the tenant.
        /// </summary>
        public int TenantId { get; }

        /// <summary>
        /// Gets the certificates.
        /// </summary>
        public IEnumerable<IX509CertificateInfo> Certificates { get; }
    }
}
