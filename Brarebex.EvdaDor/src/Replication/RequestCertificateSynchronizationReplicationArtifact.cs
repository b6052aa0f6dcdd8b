/*
 * Defines a global artefact for the user-management role that names a certificate store and
 * carries two maps from string keys to integer collections, one for certificates and one for PGP
 * keys.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.Replication
{
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole)]
    public class RequestCertificateSynchronizationReplicationArtifact : ReplicationArtifact.Global
    {
        public CertificateStoreId StoreId { get; }

        public IReadOnlyDictionary<string, IReadOnlyCollection<int>> Certificates { get; }

        public IReadOnlyDictionary<string, IReadOnlyCollection<int>> PgpKeys { get; }

        public RequestCertificateSynchronizationReplicationArtifact(CertificateStoreId storeId, IReadOnlyDictionary<string, IReadOnlyCollection<int>> certificates, IReadOnlyDictionary<string, IReadOnlyCollection<int>> pgpKeys)
        {
            // No null checks are made, so a null map passed here stays null in the artefact.
            StoreId = storeId;
            Certificates = certificates;
            PgpKeys = pgpKeys;
        }
    }
}
