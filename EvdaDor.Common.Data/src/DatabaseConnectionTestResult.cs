namespace EvdaDor.Common.Data
{
    /// <summary>
    /// The outcome of a database connection test, as the connection testers set it.
    /// </summary>
    public enum DatabaseConnectionTestResult
    {
        Success,
        LoginFailed,
        ConnectionFailed,
        SqlError,
        InvalidMachineNameProperty,
        InsufficientPermissions,
        SuccessButDatabaseDoesNotExist,
        DatabaseToLarge,
        SqlServerVersionToLow
    }
}
