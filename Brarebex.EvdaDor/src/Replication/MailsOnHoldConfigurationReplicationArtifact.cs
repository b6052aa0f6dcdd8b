using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    /// Der Replicationartefakt für Mails in Quarantäne 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)] 
    public class MailsOnHoldConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        /// Initialisiert die Instanz. 
        /// </summary> 
        /// <param name="retentionPeriod">Die Aufbewahrungsdauer für Mails in Quarantäne.</param> 
        public MailsOnHoldConfigurationReplicationArtifact(TimeSpan retentionPeriod) 
        { 
            // Any TimeSpan is accepted, including zero and negative values.
            RetentionPeriod = retentionPeriod; 
        } 
 
        /// <summary> 
        /// Die Archivierunsdauer für Quarantine-Mails 
        /// </summary> 
        public TimeSpan RetentionPeriod { get; private set; } 
    } 
}
