/*
 * Defines a global artefact for the user-management role that names a profile and lists its
 * domains. It is marked obsolete as an error.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Information about a telekom profile
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole)]
    [Obsolete("Obsoleted in 15.0 after removing Telekom DeMail provider.", true)]
    public class TelekomProfileDomainUpdateReplicationArtefact : ReplicationArtifact.Global
    {
        public TelekomProfileDomainUpdateReplicationArtefact(string name, IEnumerable<string> domains)
        {
            Name = name;

            // A null domains throws ArgumentNullException. The name, in contrast, is stored
            // unchecked and may be null.
            var materializedDomains = domains?.MaterializeIfRequired();
            Domains = materializedDomains ?? throw new ArgumentNullException(nameof(domains));
        }

        public string Name { get; private set; }

        public IEnumerable<string> Domains { get; private set; }
    }
}
