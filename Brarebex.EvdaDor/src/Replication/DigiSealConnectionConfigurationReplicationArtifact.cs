using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben zu einer DigiSeal-Verbindung. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class DigiSealConnectionConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        public string HostName { get; set; } 

        public int Port { get; set; } 

        /// <summary> 
        ///     Initialisiert eine neue Instanz von <see cref="DigiSealConnectionConfigurationReplicationArtifact"/>. 
        /// </summary> 
        public DigiSealConnectionConfigurationReplicationArtifact(string hostName, int port) 
        { 
            // Host name and port are taken without range checks; both setters are public, so the
            // values can change after construction.
            HostName = hostName; 
            Port = port; 
        } 
    } 
}
