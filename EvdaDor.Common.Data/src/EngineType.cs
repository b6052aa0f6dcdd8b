namespace EvdaDor.Common.Data
{
    /// <summary>
    /// The engine of a SQL Server, from SERVERPROPERTY('EngineEdition'); the other values (2 Standard, 3 Enterprise, …)
    /// need no member.
    /// </summary>
    public enum EngineType
    {
        Express = 4,
        Azure = 5
    }
}
