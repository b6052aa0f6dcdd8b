namespace EvdaDor.Common.Data
{
    /// <summary>
    /// How a login authenticates at the SQL Server.
    /// </summary>
    public enum DatabaseAuthenticationType
    {
        Windows,
        SqlServer
    }
}
