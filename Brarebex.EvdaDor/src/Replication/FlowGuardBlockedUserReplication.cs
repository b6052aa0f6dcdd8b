using System; 
using Newtonsoft.Json;
 
namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Gibt das Replikationsartefakt dar, mit welchem FlowGuard-geblockte Nutzer
    /// gruppenartig sicherheitstechnisch abgeschlossen werden können.
    /// </summary>
    public class FlowGuardBlockedUserReplication
    {
        /// <summary>
        /// Die Tenant-ID, innerhalb welcher der/die Absender blockiert werden sollen.
        /// </summary>
        public int TenantId { get; }

        /// <summary>
        /// Der Benutzername, der/die blockiert werden soll(en).
        /// Aus der Datenbank-Abfrage in FlowGuard geht nur der Teil vor dem "@"-Zeichen hervor, deswegen geben wir nur diesen mit.
        /// </summary>
        public string UserName { get; }

        /// <summary>
        /// Der Anzeigename, zusätzlich zum Benutzernamen.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Der Sperrzeitpunkt bis zu welchem der Benutzer gesperrt sein soll.
        /// </summary>
        public DateTime BlockedUntil { get; }

        /// <summary>
        /// Initialisiert diese Instanz.
        /// </summary>
        [JsonConstructor]
        public FlowGuardBlockedUserReplication(int tenantId, string userName, string displayName, DateTime blockedUntil)
        {
            // Only the display name is null-checked; a null user name passes through even though
            // it is the value being blocked.
            TenantId = tenantId;
            UserName = userName;
            // A null display name throws, also when Json.NET calls this constructor during
            // deserialization.
            DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
            BlockedUntil = blockedUntil;
        }
    }
}
