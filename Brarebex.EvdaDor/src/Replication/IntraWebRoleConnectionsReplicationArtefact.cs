using System; 
using System.Collections.Generic; 
using InfiniTec.Collection.Generic; 

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Gibt eine Verbindung zur gewünschten Instanz für den Datenaustausch über das interne Web an.
    /// </summary>
    public sealed class IntraWebRoleConnection
    {
        /// <summary>
        /// Gibt die Adresse der Verbindung zurück.
        /// </summary>
        public Uri Address { get; }

        /// <summary>
        /// Gibt den SHA-1-Fingerabdruck des gewünschten Serverzertifikats für SSL/TLS zurück.
        /// </summary>
        public string ExpectedServerCertificateThumbprint { get; }

        /// <summary>
        /// Initialisiert die Instanz.      
        /// </summary>
        /// <param name="address">Die Adresse zur Verbindung zum Datenaustausch.</param>
        /// <param name="expectedServerCertificateThumbprint">Der SHA-1-Fingerabdruck des gewünschten Serverzertifikats für SSL/TLS.</param>
        public IntraWebRoleConnection(Uri address, string expectedServerCertificateThumbprint)
        {
            // Address and thumbprint are stored without checks; null values are not rejected.
            Address = address;
            ExpectedServerCertificateThumbprint = expectedServerCertificateThumbprint;
        }
    }

    /// <summary>
    /// Replikationsartefakt mit den Angaben zu den Verbindungen von der Portalrolle zur Gatewayrolle.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.WebPortal, ReplicationPriority = ReplicationPriority.AboveNormal)]
    public class IntraWebRoleConnectionsReplicationArtefact : ReplicationArtifact.Global
    {
        /// <summary>
        /// Gibt die Verbindungen von der Portalrolle zur Gatewayrolle zurück.
        /// </summary>
        public IEnumerable<IntraWebRoleConnection> Roles { get; }

        /// <summary>
        ///     Initialisiert die Instanz.
        /// </summary>
        /// <param name="roles">Die Verbindungen von der Portalrolle zur Gatewayrolle.</param>
        public IntraWebRoleConnectionsReplicationArtefact(IEnumerable<IntraWebRoleConnection> roles)
        {
            // Materializes the sequence once so repeated enumeration or serialization sees the
            // same set; a null argument is not guarded.
            Roles = roles.MaterializeIfRequired();
        }
    }
}
