namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    /// Artefakt, mit welchem Redis Server einzeln und zur Laufzeit hinzugefügt oder aktualisiert werden können. 
    /// </summary> 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)] 
    public sealed class RedisConfigurationUpdateReplicationArtefact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     Der Redis-Verbindungszeichenfolge. 
        /// </summary> 
        public string ConnectionString { get; } 

        /// <summary> 
        ///     Initialisiert eine neue Instanz der Klasse RedisConfigurationUpdateReplicationArtefact. 
        /// </summary> 
        public RedisConfigurationUpdateReplicationArtefact(string connectionString) => ConnectionString = connectionString; 
    } 
}
