using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben der Mentana-Claimsoft-Konfiguration. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class MentanaClaimsoftConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        /// URL to the mentana claimsoft service 
        /// </summary> 
        public Uri ServiceUrl { get; private set; } 

        /// <summary> 
        /// Username for authentication 
        /// </summary> 
        public string Username { get; private set; } 

        /// <summary> 
        /// Password for authentication 
        /// </summary> 
        public string Password { get; private set; } 

        /// <summary> 
        ///     Initialisiert die Instanz. 
        /// </summary> 
        /// <param name="serviceUrl">URI to the mentana claimsoft service.</param> 
        /// <param name="username">The username for the credentials.</param> 
        /// <param name="password">The password for the credentials.</param> 
        public MentanaClaimsoftConfigurationReplicationArtifact(Uri serviceUrl, string username, string password) 
        { 
            // The password is stored as plain string and goes into the artefact together with the
            // user name.
            ServiceUrl = serviceUrl; 
            Username = username; 
            Password = password; 
        } 
    } 
}
