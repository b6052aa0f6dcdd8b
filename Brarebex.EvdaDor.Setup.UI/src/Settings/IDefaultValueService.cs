using System;
using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public interface IDefaultValueService
    {
        /// <summary>
        /// Default names handed to components with a database. They must not be null, because
        /// ComponentWithDatabaseViewModel rejects a null default name.
        /// </summary>
        string GatewayRoleDatabaseName { get; }

        string IntranetRoleDatabaseName { get; }

        string WebPortalDatabaseName { get; }

        string InstallationFolderName { get; }

        DateTime RequiredServiceContractDate { get; }

        /// <summary>
        /// Defines the upgrade path. This setting allows a major upgrade from a versions equals or greater than this value, but smaller than the installed version.
        /// </summary>
        Version MinimalEvdaDorVersionForUpdate { get; }

        string InstallationManualUriKey { get; }
        Version MinimumClientVersion { get; }
        Version MinimumServerVersion { get; }
    }
}
