using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben zum Content-Filter. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)] 
    public sealed class ContentFilterConfigurationReplicationArtefact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     Gibt das Betreff-Präfix für eingehende E-Mails zurück. 
        /// </summary> 
        public string PrefixForInboundMails { get; } 
 
        /// <summary> 
        ///     Gibt das Betreff-Präfix für ausgehende E-Mails zurück. 
        /// </summary> 
        public string PrefixForOutboundMails { get; } 
 
        /// <summary> 
        ///     Erstellt eine neue Instanz. 
        /// </summary> 
        /// <param name="prefixForInboundMails">Das Betreff-Präfix für eingehende E-Mails.</param> 
        /// <param name="prefixForOutboundMails">Das Betreff-Präfix für ausgehende E-Mails.</param> 
        public ContentFilterConfigurationReplicationArtefact(string prefixForInboundMails, string prefixForOutboundMails) 
        { 
            // Both prefixes are stored as given; null or empty values are passed through unchanged
            // to the gateway and portal roles.
            PrefixForInboundMails = prefixForInboundMails; 
            PrefixForOutboundMails = prefixForOutboundMails; 
        } 
    } 
}
