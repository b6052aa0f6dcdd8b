using System; 
using System.Collections.Generic; 
using InfiniTec.Collection.Generic; 
using Brarebex.Net; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Das Replikationsartefakt für Benachrichtigungen die von der EvdaDor Kernkomponente an externe Sender geschickt 
    ///     werden. 
    /// </summary> 
    [Serializable] 
    [ReplicateOnlyToBridgeheadGatewayRole] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)] 
    public sealed class MailReplyReplicationArtifact : ReplicationArtifact.TenantBound 
    { 
        /// <summary> 
        ///     Gibt den Absender der Benachrichtigung zurück. 
        /// </summary> 
        public EmailAddress Sender { get; } 

        /// <summary> 
        ///     Gibt den Empfänger der Benachrichtigung zurück. 
        /// </summary> 
        public EmailAddress Recipient { get; } 

        /// <summary> 
        ///     Gibt an, ob der ursprüngliche Absender zusätzlich als BCC-Empfänger verwendet wird. 
        /// </summary> 
        public bool BccSender { get; } 

        /// <summary> 
        ///     Gibt den Betreff der Benachrichtigung zurück. 
        /// </summary> 
        public string Subject { get; } 

        /// <summary> 
        ///     Gibt den Text der Benachrichtigung zurück. 
        /// </summary> 
        public string Body { get; } 

        /// <summary> 
        ///     Gibt die Anhänge der Benachrichtigung zurück. 
        /// </summary> 
        public IEnumerable<MailAttachment> Attachments { get; } 

        /// <summary> 
        ///     Initialisiert die Instanz. 
        /// </summary> 
        /// <param name="sender">Der Absender der Benachrichtigung.</param> 
        /// <param name="recipient">Der/Die Empfänger der Benachrichtigung.</param> 
        /// <param name="bccSender">Gibt an, ob der ursprüngliche Absender zusätzlich als BCC-Empfänger verwendet werden soll.</param> 
        /// <param name="subject">Der Betreff der Benachrichtigung.</param> 
        /// <param name="body">Der Text der Benachrichtigung.</param> 
        /// <param name="attachments">Die Anhänge der Benachrichtigung.</param> 
        /// <param name="tenantId">Die tenant-Id.</param> 
        public MailReplyReplicationArtifact(EmailAddress sender, EmailAddress recipient, bool bccSender, string subject, string body, IEnumerable<MailAttachment> attachments, int tenantId) 
            : base(tenantId) 
        { 
            // Sender and recipient are required; subject and body may be null.
            Sender = sender ?? throw new ArgumentNullException(nameof(sender)); 
            Recipient = recipient ?? throw new ArgumentNullException(nameof(recipient)); 
            BccSender = bccSender; 
            Subject = subject; 
            Body = body; 
            // Attachments must not be null, but an empty sequence is allowed; the sequence is
            // evaluated once here.
            Attachments = attachments?.Execute() ?? throw new ArgumentNullException(nameof(attachments)); 
        } 
    } 
}
