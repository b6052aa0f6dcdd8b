using System; 
using System.Net; 
using System.Net.NetworkInformation; 
using Brarebex.Net; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary>
    ///     Das ReplikationsArtefakt DnsConfigurationReplicationArtefact stellt die Replikation der DNS-Settings zwischen 
    ///     unterschiedlichen Instanzen von Gateway Rollen sicher.
    /// </summary>
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)] 
    public class DnsConfigurationReplicationArtefact : ReplicationArtifact.Global 
    { 
        /// <summary>
        ///     Gibt die IP-Adresse des primären DNS-Servers an.
        /// </summary>
        public IPAddress PrimaryServer { get; }

        /// <summary>
        ///     Gibt die IP-Adresse des sekundären DNS-Servers an.
        /// </summary> 
        public IPAddress SecondaryServer { get; }

        /// <summary>
        ///     Gibt an ob die DNSSec aktiviert ist.
        /// </summary>
        public bool IsDnsSecEnabled { get; set; }

        /// <summary>
        ///     Erstellt eine neue Instanz der Klasse
        /// </summary> 
        /// <param name="primaryServer">Die IP-Adresse des primären DNS-Servers</param>
        /// <param name="secondaryServer">Die IP-Adresse des sekundären DNS-Servers</param>
        /// <param name="isDnsSecEnabled">Gibt an ob die DNSSec aktiviert ist.</param>
        public DnsConfigurationReplicationArtefact(IPAddress primaryServer, IPAddress secondaryServer, bool isDnsSecEnabled) 
        { 
            // Both server addresses may be null; nothing here requires a secondary server.
            PrimaryServer = primaryServer; 
            SecondaryServer = secondaryServer; 
            // This flag has a public setter, unlike the two addresses, so it can still change
            // after the artefact is built.
            IsDnsSecEnabled = isDnsSecEnabled; 
        } 
    } 
}
