using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Bezeichnet ein für die Replikation genutztes Artefakt, das keine besondere Verarbeitung erfordert.
    /// Es wird verworfen, sofern kein <see cref="ReplicationArtefactConfigurationAttribute"/> am konkreten
    /// Artefakttyp angebracht wird.
    /// </summary>
    [Serializable]
    public abstract class ReplicationArtifact
    {
        /// <summary>
        /// The private constructor allows only the nested types to derive, so every artefact is
        /// Global, TenantBound or TenantBoundOptional.
        /// </summary>
        private ReplicationArtifact()
        {
        }

        /// <summary>
        /// One shared instance of the invalid type, so callers can compare against it by reference.
        /// </summary>
        public static ReplicationArtifact Invalid { get; } = new InvalidReplicationArtefact();

        /// <summary>
        /// Dieses ReplikationsArtefakt wird verwendet um Replikationsartefakte zu melden welche nach dem aktuellen Schema festgelegten Schema nicht verarbeitet werden können.
        /// </summary>
        private class InvalidReplicationArtefact : ReplicationArtifact
        {
        }

        /// <summary>
        ///   Gruppiert alle globalen Artefakte, die keine weiteren Informationen tragen.
        /// </summary>
        public abstract class Global : ReplicationArtifact
        {
        }

        /// <summary>
        /// Gruppiert alle <see cref="ReplicationArtifact"/>-implementierten Artefakte, die eine Tenant-ID besitzen.
        /// </summary>
        public abstract class TenantBound : ReplicationArtifact, ITenantBoundReplicationData
        {
            public int TenantId { get; }

            protected TenantBound(int tenantId)
            {
                TenantId = tenantId;
            }
        }

        /// <summary>
        /// Gruppiert alle <see cref="ReplicationArtifact"/>-implementierten Artefakte, die eine optional angeben,
        /// ob ein Tenant verwendet wird.
        /// </summary>
        public abstract class TenantBoundOptional : ReplicationArtifact
        {
            /// <summary>
            /// Null means no tenant is specified, unlike TenantBound, where the id is always
            /// present.
            /// </summary>
            public int? TenantId { get; }

            protected TenantBoundOptional(int? tenantId)
            {
                TenantId = tenantId;
            }
        }
    }
}
