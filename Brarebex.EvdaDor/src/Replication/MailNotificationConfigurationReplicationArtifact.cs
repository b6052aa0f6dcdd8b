/*
 * Holds per-user notification flags, administrative address settings per key and one global
 * address setting as a global gateway artefact. The type is marked obsolete with the error flag
 * set, so any code naming it fails to compile.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using Newtonsoft.Json; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)] 
    [Obsolete("Obsoleted in 14.0", true)]
    public sealed class MailNotificationConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary>
        /// With TypeNameHandling.Objects, Json.NET writes type names for the objects in this
        /// property, so deserialization can restore their concrete types.
        /// </summary>
        [JsonProperty(TypeNameHandling = TypeNameHandling.Objects)] 
        public Dictionary<string, AdministrativeAddressConfiguration> AdministrativeAddresses { get; } 

        public AdministrativeAddressConfiguration GlobalConfiguration { get; } 

        public Dictionary<string, bool> UserNotifications { get; } 

        public MailNotificationConfigurationReplicationArtifact(IDictionary<string, bool> userNotifications, IDictionary<string, AdministrativeAddressConfiguration> administrativeAddresses, AdministrativeAddressConfiguration globalConfiguration) 
        { 
            // Both dictionaries are copied into new instances; a null argument leaves the matching
            // property null.
            AdministrativeAddresses = administrativeAddresses?.ToDictionary(e => e.Key, e => e.Value); 
            GlobalConfiguration = globalConfiguration; 
            UserNotifications = userNotifications?.ToDictionary(e => e.Key, e => e.Value); 
        } 
    } 
}
