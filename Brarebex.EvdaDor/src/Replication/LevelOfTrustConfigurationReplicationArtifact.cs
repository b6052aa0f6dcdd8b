/*
 * Carries the level-of-trust settings as a global artefact for the gateway and user management
 * roles, including the trusted-mail threshold, the trust bonuses, the SCL weight, stop words,
 * subject prefixes and DSN handling. The first constructor reads them from a
 * LevelOfTrustConfigurationElement and flattens its string element collections into plain string
 * collections. The second one is marked for Newtonsoft.Json and rebuilds the artefact from
 * serialized values. Every property except RequireAuthenticationForAllBonuses is get-only.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using InfiniTec.Collection.Generic; 
using Brarebex.Configuration; 
using Brarebex.EvdaDor.Configuration; 
using Brarebex.EvdaDor.ProxySystem; 

namespace Brarebex.EvdaDor.Replication 
{ 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class LevelOfTrustConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        public int ThresholdForTrustedMails { get; } 

        public IReadOnlyCollection<string> SubjectPrefixes { get; } 

        public IReadOnlyCollection<string> StopWords { get; } 

        public int? SclWeight { get; } 

        public bool UseEnvelopeSenderAddressOnly { get; } 

        public bool WaitForBody { get; } 

        public DsnHandlingConfiguration DsnHandling { get; } 

        public int DomainTrustBonus { get; } 

        public int AddressPairingTrustBonus { get; } 

        public bool RequireAuthenticationForAllBonuses { get; set; } 

        /// <summary> 
        /// Gibt an ob die automatische Inbound Freemailer Erkennung aktiviert ist. 
        /// </summary> 
        public bool IsAutomaticFreemailerDetectionEnabled { get; } 

        /// <summary>
        /// The configuration must not be null, and neither may its DsnHandling, StopWords or
        /// SubjectPrefixes. Each is dereferenced without a check, so a null raises a
        /// NullReferenceException.
        /// </summary>
        public LevelOfTrustConfigurationReplicationArtifact(LevelOfTrustConfigurationElement configuration) 
        { 
            AddressPairingTrustBonus = configuration.AddressPairingTrustBonus; 
            DomainTrustBonus = configuration.DomainTrustBonus; 
                
            // The three DSN values are copied into a new DsnHandlingConfiguration instead of
            // keeping the configuration element's DsnHandling object.
            DsnHandling = new DsnHandlingConfiguration() 
            { 
                InvalidDsnDetentionPoints = configuration.DsnHandling.InvalidDsnDetentionPoints, 
                SmartDsnHandling = configuration.DsnHandling.SmartDsnHandling, 
                ValidDsnBonusPoints = configuration.DsnHandling.ValidDsnBonusPoints 
            }; 
                
            UseEnvelopeSenderAddressOnly = configuration.UseEnvelopeSenderAddressOnly; 
            WaitForBody = configuration.WaitForBody; 
            SclWeight = configuration.SclWeight; 
            // The query casts every item to StringConfigurationElement and keeps only its Value.
            // An item of another type throws an InvalidCastException. The result of Execute is
            // stored as the read-only collection.
            StopWords = (from StringConfigurationElement e in configuration.StopWords 
                        select e.Value).Execute(); 
            SubjectPrefixes = (from StringConfigurationElement e in configuration.SubjectPrefixes 
                              select e.Value).Execute(); 
            ThresholdForTrustedMails = configuration.ThresholdForTrustedMails; 
            RequireAuthenticationForAllBonuses = configuration.RequireAuthenticationForAllBonuses; 
            IsAutomaticFreemailerDetectionEnabled = configuration.IsAutomaticFreemailerDetectionEnabled; 
        } 

        [Newtonsoft.Json.JsonConstructor] 
        public LevelOfTrustConfigurationReplicationArtifact(IEnumerable<string> subjectPrefixes, IEnumerable<string> stopWords, int? sclWeight, bool disableFiltersOnTrustedMails, bool useEnvelopeSenderAddressOnly, bool waitForBody, int thresholdForTrustedMails, DsnHandlingConfiguration dsnHandling, int domainTrustBonus, int addressPairingTrustBonus, bool requireAuthenticationForAllBonuses, bool isAutomaticFreemailerDetectionEnabled) 
        { 
            // A missing list in the JSON becomes an empty list, so SubjectPrefixes and StopWords
            // are never null after this constructor. DsnHandling, by contrast, is stored as given
            // and may be null.
            SubjectPrefixes = subjectPrefixes?.MaterializeIfRequired() ?? (IReadOnlyCollection<string>) new List<string>(); 
            StopWords = stopWords?.MaterializeIfRequired() ?? (IReadOnlyCollection<string>) new List<string>(); 
            SclWeight = sclWeight; 
            UseEnvelopeSenderAddressOnly = useEnvelopeSenderAddressOnly; 
            WaitForBody = waitForBody; 
            DsnHandling = dsnHandling; 
            DomainTrustBonus = domainTrustBonus; 
            ThresholdForTrustedMails = thresholdForTrustedMails; 
            AddressPairingTrustBonus = addressPairingTrustBonus; 
            RequireAuthenticationForAllBonuses = requireAuthenticationForAllBonuses; 
            IsAutomaticFreemailerDetectionEnabled = isAutomaticFreemailerDetectionEnabled; 
        } 
    } 
}
