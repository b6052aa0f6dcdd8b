using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Represents a new mail notification 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole)] 
    public sealed class NewMailNotificationReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     The unique id for the notification 
        /// </summary> 
        public string Id { get; private set; } 

        /// <summary> 
        ///     The default value for the notification 
        /// </summary> 
        public bool DefaultValue { get; private set; } 

        /// <summary> 
        ///     Initializes a new instance of the <see cref="NewMailNotificationReplicationArtifact" /> class. 
        /// </summary> 
        /// <param name="id">The unique id for the notification</param> 
        /// <param name="defaultValue">The default value for the notification</param> 
        public NewMailNotificationReplicationArtifact(string id, bool defaultValue) 
        { 
            // The Id is not validated; null or duplicate ids are passed through to the receiving
            // role.
            Id = id; 
            DefaultValue = defaultValue; 
        } 
    } 
}
