using System;

namespace Brarebex.EvdaDor.Setup.UI.Prerequisites
{
    /// <summary>
    /// Contains the results of the checks of the system prerequisites.
    /// </summary>
    [Flags]
    public enum PrerequisitesState
    {
        /// <summary>
        /// All prerequisites are valid.
        /// </summary>
        Valid = 0,
        /// <summary>
        /// The operating system version is to low.
        /// </summary>
        IsClientOsInsufficient = 1,
        /// <summary>
        /// The operating system version is to low.
        /// </summary>
        IsServerOsInsufficient = 2,
        /// <summary>
        /// The installed service contract date is to low.
        /// </summary>
        IsServiceContractInsufficient = 4,
        /// <summary>
        /// A restart is pending.
        /// </summary>
        IsRebootPending = 8,
        /// <summary>
        /// The installed gateway is to old (A major upgrade is required).
        /// </summary>
        IsInstalledGatewayVersionToOld = 16,
        /// <summary>
        /// A newer version is already installed.
        /// </summary>
        NewerVersionInstalled = 32,
        /// <summary>
        /// No gateway was found for the deinstallation.
        /// </summary>
        NoPreviousInstallationToUninstallWasFound = 64,
        /// <summary>
        /// Values must stay distinct powers of two so results can combine, e.g. 1 | 8 = 9 is client
        /// OS too low plus reboot pending. HasFlag(Valid) is always true, so test Valid by
        /// equality.
        /// </summary>
        SingleCodeDetected = 128,
        EdiAtEnergyFeatureRequirementsNotMet = 256
    }
}
