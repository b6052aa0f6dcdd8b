/*
 * Defines a global artefact for the user-management and gateway roles that holds a sequence of
 * provider configurations. It is marked obsolete as an error.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Replication artefact with the local configuration for Telekom De-Mail.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole | ReplicationTargetRoles.GatewayRole)]
    [Obsolete("Obsoleted in 15.0 after removing Telekom DeMail provider.", true)]
    public class TelekomConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
        /// <summary>
        /// The public setter lets code replace Profiles after construction, and that path does not
        /// repeat the constructor's null check.
        /// </summary>
        public IEnumerable<TelekomDeMailProviderConfiguration> Profiles { get; set; }

        public TelekomConfigurationReplicationArtifact(IEnumerable<TelekomDeMailProviderConfiguration> profiles)
        {
            // The ?. keeps MaterializeIfRequired from running on null, and the throw expression
            // then raises ArgumentNullException.
            var materializedProfiles = profiles?.MaterializeIfRequired();
            Profiles = materializedProfiles ?? throw new ArgumentNullException(nameof(profiles));
        }
    }
}
