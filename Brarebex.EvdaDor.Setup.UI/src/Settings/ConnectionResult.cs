/*
 * Outcomes of a SQL Server connection attempt, covering success, permission, version,
 * missing-database and error cases.
 */
using System;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public enum ConnectionResult
    {
        None,
        Success,
        ConnectionFailed,
        InsufficientPermissions,
        SqlServerVersionToLow,
        InvalidMachineNameProperty,
        SqlError,
        Exception,
        DatabaseDoesNotExist
    }
}
