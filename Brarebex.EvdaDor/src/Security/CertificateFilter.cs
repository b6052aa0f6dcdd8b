/*
 * Abstract certificate filter: the store ids and store locations are fixed when it is constructed.
 * The thumbprint, the private-key requirement and the validity can be set afterwards.
 */
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    public abstract class CertificateFilter : RangeFilter
    {
        protected CertificateFilter(CertificateStoreIds storeIds, CertificateStoreLocations storeLocations)
        {
            StoreIds = storeIds;
            StoreLocations = storeLocations;
        }

        public string Thumbprint { get; set; }

        public bool IsPrivateKeyRequired { get; set; }

        public CertificateStoreLocations StoreLocations { get; }

        public CertificateStoreIds StoreIds { get; }

        public KeyValidity Validity { get; set; }
    }
}
