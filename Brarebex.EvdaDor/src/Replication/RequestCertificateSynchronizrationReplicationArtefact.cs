/*
 * Defines a global user-management artefact carrying store summaries. It is marked obsolete as an
 * error, so referencing code fails to compile.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole)]
    [Obsolete("Obsoleted in 14.0", true)]
    public sealed class RequestCertificateSynchronizrationReplicationArtefact : ReplicationArtifact.Global
    {
        /// <summary>
        /// The constructor is private and tagged for Json.NET, so outside code obtains instances
        /// through deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        private RequestCertificateSynchronizrationReplicationArtefact(IEnumerable<StoreSummary> keyIds)
        {
            // A null keyIds throws ArgumentNullException.
            var materializedIds = keyIds?.MaterializeIfRequired();
            KeyIds = materializedIds ?? throw new ArgumentNullException(nameof(keyIds));
        }

        public IEnumerable<StoreSummary> KeyIds { get; private set; }
    }
}
