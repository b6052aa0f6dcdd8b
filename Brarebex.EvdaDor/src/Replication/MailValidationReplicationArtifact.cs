using System; 
using Brarebex.EvdaDor.Configuration; 

namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Bestimmt ob im Mail-Validation-Modul die Filter in der vorkonfigurierten Reihenfolge ausgeführt werden oder ob der 
    ///     erste Filter ausreicht. 
    /// </summary> 
    /// <remarks> 
    ///     <para> 
    ///         Dieses Artefakt bestimmt, ob für die Validierung eines Mailflusses die Filter in der vorkonfigurierten 
    ///         Reihenfolge abgearbeitet werden, oder ob im ersten Filter stoppt. 
    ///     </para> 
    /// </remarks> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    public sealed class MailValidationReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary>
        ///     Gibt an ob alle Filterresultate validiert werden, oder ob die Validierung nach dem ersten Filterresultat beendet
        ///     wird.
        /// </summary> 
        public bool IsStrictSingleRuleEnabled { get; } 

        /// <summary>
        ///     Gibt an wie nach einem Timeout verfahren wird.
        /// </summary>
        public ValidationTimeoutHandling ValidationTimeoutHandling { get; } 

        /// <summary> 
        ///     Initialisiert die Instanz. 
        /// </summary> 
        /// <param name="isStrictSingleRuleEnabled">Bestimmt ob die Validierung nach dem ersten Filterresultat beendet wird.</param> 
        /// <param name="validationTimeoutHandling">Bestimmt wie nach einem Timeout verfahren wird.</param> 
        public MailValidationReplicationArtifact(bool isStrictSingleRuleEnabled, ValidationTimeoutHandling validationTimeoutHandling) 
        { 
            // Both settings are stored unchanged for the gateway and user management roles.
            IsStrictSingleRuleEnabled = isStrictSingleRuleEnabled; 
            ValidationTimeoutHandling = validationTimeoutHandling; 
        } 
    } 
}
