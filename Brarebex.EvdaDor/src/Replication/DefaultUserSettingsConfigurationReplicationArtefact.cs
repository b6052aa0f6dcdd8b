/*
 * Carries a tenant's default user settings as an immutable tenant-bound artefact for the gateway
 * and web portal roles: the inbound and outbound content filter sets, the hourly and 24-hour
 * recipient limits, the hint language and the notification languages. The constructor passes the
 * tenant id to the base and stores every other argument unchanged, with no null checks.
 */
using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben zu den Standardbenutzereinstellungen. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)] 
    public class DefaultUserSettingsConfigurationReplicationArtefact : ReplicationArtifact.TenantBound 
    { 
        /// <summary> 
        ///     Erstellt eine neue Standardbenutzereinstellungsinstanz. 
        /// </summary> 
        /// <param name="tenantId">Die Id des Tenants.</param> 
        public DefaultUserSettingsConfigurationReplicationArtefact(int tenantId, string outboundContentFilterSet, string inboundContentFilterSet, int? recipientLimitHourly, int? recipientLimit24Hours, string emailHintLanguage, string[] notificationLanguages) 
            : base(tenantId) 
        { 
            OutboundContentFilterSet = outboundContentFilterSet; 
            InboundContentFilterSet = inboundContentFilterSet; 
            RecipientLimitHourly = recipientLimitHourly; 
            RecipientLimit24Hours = recipientLimit24Hours; 
            EmailHintLanguage = emailHintLanguage; 
            // The array is kept by reference, so later changes the caller makes to its elements
            // also show through NotificationLanguages.
            NotificationLanguages = notificationLanguages; 
        } 

        public string OutboundContentFilterSet { get; } 

        public string InboundContentFilterSet { get; } 

        public int? RecipientLimitHourly { get; } 

        public int? RecipientLimit24Hours { get; } 

        public string EmailHintLanguage { get; } 

        public string[] NotificationLanguages { get; } 
    } 
}
