/*
 * Adds to DbConnection a query for the engine edition of the connected SQL Server.
 */
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace EvdaDor.Common.Data
{
    public static class DbConnectionExtension
    {
        /// <summary>
        /// Reads the engine of the connected server from SERVERPROPERTY('EngineEdition').
        /// </summary>
        public static async Task<EngineType> GetEngineTypeAsync(this DbConnection connection)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT SERVERPROPERTY('EngineEdition')";

                // The scalar is converted to an int and cast, so 5 gives EngineType.Azure, while 2
                // gives a value with no named member.
                return (EngineType)Convert.ToInt32(await command.ExecuteScalarAsync());
            }
        }
    }
}
