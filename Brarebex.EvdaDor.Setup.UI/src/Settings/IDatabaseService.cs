/*
 * Declares the asynchronous SQL Server operations the setup needs. These cover checking
 * credentials and users, testing admin access against a database, listing databases and instances,
 * and finding the permissions a user holds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public interface IDatabaseService
    {
        IReadOnlyCollection<string> RequiredAdministrativePermissions();

        Task<bool> DoesSqlUserExistsAsync(string username, string server, DatabaseUser.ICredential adminUser);

        Task<DatabaseConnectionTestResultInfo> TestAdminCredential(string server, DatabaseUser.Credential credential, string databaseName);

        Task<bool> IsCredentialValidAsync(string server, DatabaseUser.Credential credential);

        Task<IReadOnlyCollection<string>> AvailableDatabases { get; }

        /// <summary>
        /// Returns void rather than a task, so callers cannot await the enumeration through this
        /// call.
        /// </summary>
        void StartEnumerateSqlInstancesAsync();

        Task<IReadOnlyList<ExcessivePermission>> GetExcessivePermissionsForSqlUserAsync(string username, string sqlServer, IEnumerable<string> databaseNames, DatabaseUser.ICredential adminCredential);
    }
}
