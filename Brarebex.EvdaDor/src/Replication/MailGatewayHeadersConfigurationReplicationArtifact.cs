using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary>
    ///     Represents the replication artifact for the mail gateway headers.
    /// </summary>
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class MailGatewayHeadersConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 

        /// <summary>
        ///     Gets a value indicating whether the mail gateway headers for inbound mails should be created.
        /// </summary>
        public bool CreateOnInboundMails { get; } 

        /// <summary>
        ///     Gets the unique identifier for the own EvdaDor used in the mail gateway headers.
        /// </summary>
        public string UniqueIdentifier { get; } 

        /// <summary>
        ///     Initializes a new instance of the <see cref="MailGatewayHeadersConfigurationReplicationArtifact" /> class.
        /// </summary>
        /// <param name="createOnInboundMails">Indicates whether the headers should be created for inbound mails.</param>
        /// <param name="uniqueIdentifier">The unique identifier used in the mail gateway headers.</param>
        public MailGatewayHeadersConfigurationReplicationArtifact(bool createOnInboundMails, string uniqueIdentifier) 
        { 
            // The identifier is not validated; null or empty is passed through to the receiving
            // roles.
            CreateOnInboundMails = createOnInboundMails; 
            UniqueIdentifier = uniqueIdentifier; 
        } 
    } 
}
