/*
 * Holds the SQL server name, database name and runtime user credential of an existing database,
 * all fixed when constructed.
 */
namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public class ExistingDatabaseConfiguration
    {
        public string SqlServerName { get; }
        public string DatabaseName { get; }
        public DatabaseUser.Credential RuntimeUser { get; }


        public ExistingDatabaseConfiguration(string sqlServerName, string databaseName, DatabaseUser.Credential runtimeUser)
        {
            this.SqlServerName = sqlServerName;
            this.DatabaseName = databaseName;
            this.RuntimeUser = runtimeUser;
        }
    }
}
