using System; 
using System.Collections.Generic; 
using InfiniTec.Collection.Generic; 
using Brarebex.EvdaDor.MailValidation;
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben zu den Content-Filter-Aktionen. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)] 
    public sealed class ContentFilterActionConfigurationReplicationArtefact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     Gibt die Content-Filter-Aktionen zurück. 
        /// </summary> 
        public IEnumerable<ContentFilterAction> ContentFilterActions { get; } 

        /// <summary> 
        ///     Initialisiert die Instanz
        /// </summary> 
        /// <param name="contentFilterActions">Die Content-Filter-Aktionen.</param> 
        public ContentFilterActionConfigurationReplicationArtefact(IEnumerable<ContentFilterAction> contentFilterActions) 
        { 
            // The incoming sequence is materialized once here, so a lazy query is not re-run each
            // time the artefact is read or serialized; a null argument is not guarded here.
            ContentFilterActions = contentFilterActions.MaterializeIfRequired(); 
        } 
    } 
}
