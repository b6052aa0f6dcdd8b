/*
 * Supplies fixed setup defaults: database and folder names, the manual's lookup key, minimum
 * versions and a required contract date. Each member is an explicit interface implementation, so
 * the values are reachable only through IDefaultValueService, and each read builds a new Version
 * or DateTime.
 */
using System;

using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public class DefaultValueService : IDefaultValueService
    {
        string IDefaultValueService.GatewayRoleDatabaseName => "EvdaDorGatewayRole";

        string IDefaultValueService.IntranetRoleDatabaseName => "EvdaDorIntranetRole";

        string IDefaultValueService.WebPortalDatabaseName => "EvdaDorWebPortal";

        string IDefaultValueService.InstallationFolderName => "EvdaDor";

        DateTime IDefaultValueService.RequiredServiceContractDate => new DateTime(2025, 3, 1);

        Version IDefaultValueService.MinimalEvdaDorVersionForUpdate => new Version(15, 5);

        string IDefaultValueService.InstallationManualUriKey => "InstallationManual";

        Version IDefaultValueService.MinimumClientVersion => new Version(10, 0);

        Version IDefaultValueService.MinimumServerVersion => new Version(10, 0, 0);
    }
}
