namespace EvdaDor.Common.Data
{
    /// <summary>
    /// The SQL Server error numbers (<c>SqlException.Number</c>) that a connection test maps to a result.
    /// </summary>
    public enum SqlErrorCode
    {
        /// <summary>No connection could be made, so no server gave an error number: the client reports 0.</summary>
        ConnectFailed = 0,
        CannotOpenDatabase = 4060,
        WindowsLoginRequired = 18450,
        UserIsLockedOut = 18451,
        UntrustedWindowsDomain = 18452,
        LoginFailed = 18456,
        InvalidUser = 18457,
        TooManyUsers = 18458,
        WorkstationLimitExceeded = 18459,
        MissingLicenses = 18460,
        AccountDisabled = 18470,
        AccountLocked = 18486,
        LoginPasswordExpired = 18487,
        LoginPasswordChangedRequired = 18488,
        InvalidLogin = 40532,
        WindowsAuthenticationNotSupported = 40607
    }
}
