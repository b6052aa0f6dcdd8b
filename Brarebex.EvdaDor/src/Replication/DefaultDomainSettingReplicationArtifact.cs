using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Replikationsartefakt mit den Angaben zur Standard-Domäneneinstellungen. 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration (ReplicationTargetRoles.GatewayRole)] 
    public class DefaultDomainSettingReplicationArtifact : ReplicationArtifact.TenantBound 
    { 
        /// <summary>
        ///     Gibt die Absenderadresse für die Benachrichtigungen an E-Mail-Absender zurück.
        /// </summary>
        public string CorporateNotificationSenderAddress { get; }

        /// <summary>
        ///     Gibt die Absenderadresse für die externen Benachrichtigungen zurück.
        /// </summary>
        public string ExternalNotificationSenderAddress { get; }

        /// <summary>
        ///     Die E-Mail-Adresse für die administrativen Benachrichtigungen
        /// </summary>
        public string AdministrativeNotificationRecipientAddress { get; }

        /// <summary>
        ///     Erstellt eine neue Standard-Domäneneinstellungsinstanz.
        /// </summary>
        /// <param name="tenantId">Die Id des Tenants.</param>
        /// <param name="corporateNotificationSenderAddress">Die Absenderadresse für die Benachrichtigungen an E-Mail-Absender.</param>
        /// <param name="externalNotificationSenderAddress">Die Absenderadresse für die externen Benachrichtigungen.</param>
        public DefaultDomainSettingReplicationArtifact(int tenantId, string corporateNotificationSenderAddress, string externalNotificationSenderAddress, string administrativeNotificationRecipientAddress)
            : base(tenantId)
        {
            // The three addresses are copied without validation; null is stored as is, so the
            // receiving gateway role must tolerate missing addresses.
            CorporateNotificationSenderAddress = corporateNotificationSenderAddress;
            ExternalNotificationSenderAddress = externalNotificationSenderAddress;
            // The administrative recipient address has no param entry in the summary above, but it
            // is the fourth constructor argument and is kept like the others.
            AdministrativeNotificationRecipientAddress = administrativeNotificationRecipientAddress;
        }
    } 
}
