/*
 * Maps a component's database to its name, taken from the matching existing-installation
 * configuration when it holds a non-blank name and otherwise from the default names in the
 * settings. None maps to null, and any value outside the listed members throws.
 */
using System.ComponentModel;
using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public static class ComponentDatabaseExtension
    {
        public static string GetDatabaseName(this ComponentDatabase componentDatabase, ISettingsService settings)
        {
            switch (componentDatabase)
            {
                case ComponentDatabase.GatewayRole:
                    return GetDatabaseName(settings.ExistingInstallation.GatewayRole, settings.DefaultValues.GatewayRoleDatabaseName);

                case ComponentDatabase.IntranetRole:
                    return GetDatabaseName(settings.ExistingInstallation.IntranetRole, settings.DefaultValues.IntranetRoleDatabaseName);

                case ComponentDatabase.WebPortal:
                    return GetDatabaseName(settings.ExistingInstallation.WebPortal, settings.DefaultValues.WebPortalDatabaseName);

                case ComponentDatabase.None:
                    return null;

                // Reached by an integer cast to ComponentDatabase that matches no member.
                default:
                    throw new InvalidEnumArgumentException($"The database '{componentDatabase}' is invalid or unknown.");
            }
        }

        private static string GetDatabaseName(ExistingDatabaseConfiguration configuration, string defaultDatabaseName)
        {
            // A missing configuration yields a null name here, so it falls back to the default
            // just like a blank name such as "  ".
            var name = configuration?.DatabaseName;

            return name.IsNotNullOrWhiteSpace() ? name : defaultDatabaseName;
        }
    }
}
