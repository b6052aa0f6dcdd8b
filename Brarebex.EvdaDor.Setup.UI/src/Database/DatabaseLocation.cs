namespace Brarebex.EvdaDor.Setup.UI.Database
{
    /// <summary>
    /// Describes the location of a database.
    /// </summary>
    public class DatabaseLocation : IDatabaseLocation
    {
        /// <summary>
        /// Gets the name of the SQL server.
        /// </summary>
        public string SqlServer { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseLocation"/> class.
        /// </summary>
        /// <param name="sqlServerName">The name of the SQL server.</param>
        public DatabaseLocation(string sqlServerName)
        {
            // The name is stored unchanged. Null or whitespace is allowed here, and callers test
            // for it.
            SqlServer = sqlServerName;
        }
    }
}
