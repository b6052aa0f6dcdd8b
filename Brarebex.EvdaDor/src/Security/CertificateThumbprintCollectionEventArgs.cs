/*
 * Event data naming a tenant, a store and a sequence of certificate thumbprints. The sequence is
 * stored as passed, so a lazy sequence is evaluated again each time a handler enumerates it.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Security
{
    public class CertificateThumbprintCollectionEventArgs : EventArgs
    {
        public int TenantId { get; }

        public IEnumerable<string> Thumbprints { get; }

        public CertificateStoreId StoreId { get; }

        public CertificateThumbprintCollectionEventArgs(
            int tenantId,
            IEnumerable<string> thumbprints,
            CertificateStoreId storeId)
        {
            TenantId = tenantId;
            Thumbprints = thumbprints;
            StoreId = storeId;
        }
    }
}
