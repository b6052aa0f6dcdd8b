/*
 * Extends a feature's desired state with the credentials, database name and server needed to set
 * up its database.
 */
using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public interface IDatabaseFeature : IFeature
    {
        DatabaseUser.Credential SetupCredential { get; }
        DatabaseUser.Credential RuntimeCredential { get; }
        string DatabaseName { get; }
        string SqlServerWithInstance { get; }
    }
}
