using System; 
using System.Linq;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    ///     Bezeichnet ein Attribut, das auf ein Replikationsartefakt angebracht wird.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ReplicationArtefactConfigurationAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor, so the target roles of a type are fixed where the attribute
        /// is applied.
        /// </summary>
        private readonly ReplicationTargetRoles _TargetRoles;

        /// <summary>
        ///     Erstellt eine neue Instanz der Klasse
        ///     <see cref="ReplicationArtefactConfigurationAttribute" />.
        /// </summary>
        /// <param name="targetRoles">Die Ziel-Rolle, für welche das Replikationsartefakt erstellt wurde.</param>
        public ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles targetRoles)
        {
            _TargetRoles = targetRoles;
            // Normal unless ReplicationPriority is set in the attribute usage, as with High for
            // DNS and Redis.
            ReplicationPriority = ReplicationPriority.Normal;
        }

        /// <summary>
        /// Die Priorität des Senden des Artefakts.
        /// </summary>
        public ReplicationPriority ReplicationPriority { get; set; }

        /// <summary>
        ///     Gibt an, welche Ziel-Rolle für das ReplikationsArtefakt definiert ist.
        /// </summary>
        /// <param name="artifact">Das ReplikationsArtefakt.</param>
        /// <param name="roles">Gibt die Ziel-Rolle an.</param>
        public static bool TryGetReplicationArtefactConfiguration(ReplicationArtifact artifact, out ReplicationTargetRoles roles, out ReplicationPriority replicationPriority)
        {
            // Only the runtime type matters, so a derived artefact without its own attribute uses
            // the inherited one.
            return TryGetReplicationArtefactConfiguration(artifact.GetType(), out roles,
                                                          out replicationPriority);
        }

        /// <summary>
        ///     Gibt an, welche Ziel-Rolle für das Artefakt definiert ist.
        /// </summary>
        /// <param name="type">Der Klassentyp des Artefakts.</param>
        /// <param name="roles">Gibt die Zielrollen an.</param>
        public static bool TryGetReplicationArtefactConfiguration(Type type, out ReplicationTargetRoles roles, out ReplicationPriority replicationPriority)
        {
            // Inherited attributes are included; since AllowMultiple is false, at most one is
            // found.
            ReplicationArtefactConfigurationAttribute attribute =
                type.GetCustomAttributes(typeof(ReplicationArtefactConfigurationAttribute), true).OfType<ReplicationArtefactConfigurationAttribute>()
                    .FirstOrDefault();

            // Without the attribute, roles and priority are both None and false is returned, so
            // the artefact is not replicated.
            if (attribute == null)
            {
                roles = ReplicationTargetRoles.None;
                replicationPriority = ReplicationPriority.None;
                return false;
            }

            roles = attribute._TargetRoles;
            replicationPriority = attribute.ReplicationPriority;
            return true;
        }
    }
}
