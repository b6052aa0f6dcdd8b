/*
 * Read-only access to the SQL Server name of a database location.
 */
namespace Brarebex.EvdaDor.Setup.UI.Database
{
    public interface IDatabaseLocation
    {
        string SqlServer { get; }
    }
}
