using System;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// What an earlier installation left behind; a property is null when nothing was found.
    /// </summary>
    public interface IExistingInstallationService
    {
        ExistingDatabaseConfiguration IntranetRole { get; }
        ExistingDatabaseConfiguration GatewayRole { get; }
        ExistingDatabaseConfiguration WebPortal { get; }
        string InstallationPath { get; }
        string LegacyWebPortalInstallationPath { get; }
        DateTime? ServiceContractExpiresOn { get; }
    }
}
