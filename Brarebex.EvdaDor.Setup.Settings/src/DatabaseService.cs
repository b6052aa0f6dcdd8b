/*
 * Answers the setup UI's database questions: it lists SQL Server instances in the background and
 * runs checks on credentials, users and permissions. Enumeration starts in the constructor and is
 * exposed as a task, so callers await it instead of blocking. Every check builds a fresh
 * DatabaseConnectionTester for the given server and credential and returns that tester's task
 * directly, so no connection state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Setup.UI;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Settings;

using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public class DatabaseService : IDatabaseService
    {
        private readonly ILogger _Logger;

        /// <summary>
        /// Starts as an already-completed empty list so it is never null before the constructor
        /// replaces it with the enumeration task.
        /// </summary>
        public Task<IReadOnlyCollection<string>> AvailableDatabases { get; private set; } = Task.FromResult<IReadOnlyCollection<string>>(Array.Empty<string>());

        public DatabaseService(ILogger logger)
        {
            _Logger = logger;
            
            StartEnumerateSqlInstancesAsync();
        }

        /// <summary>
        /// Runs the enumeration on the thread pool and publishes its task; any exception produces
        /// an empty list rather than a faulted task. Calling it again replaces the property with a
        /// new task.
        /// </summary>
        public void StartEnumerateSqlInstancesAsync()
        {
            var tcs = new TaskCompletionSource<IReadOnlyCollection<string>>();
            Task.Run(() =>
            {
                try
                {
                    tcs.SetResult(SqlEnumerator.EnumerateSqlInstances());
                }
                catch
                {
                    tcs.SetResult(Array.Empty<string>());
                }
            });
            AvailableDatabases = tcs.Task;
        }


        public Task<IReadOnlyList<ExcessivePermission>> GetExcessivePermissionsForSqlUserAsync(string username, string sqlServer, IEnumerable<string> databaseNames, ICredential adminCredential)
        {
            // A null admin credential passes a null user name and password to the tester.
            var databaseConnectionTester = new DatabaseConnectionTester(sqlServer, adminCredential?.Username, adminCredential?.Password, true, null, null, null);
            return databaseConnectionTester.GetExcessivePermissionsForSqlUserAsync(username, databaseNames);
        }

        public IReadOnlyCollection<string> RequiredAdministrativePermissions()
        {
            return DatabaseConnectionTester.RequiredPermissions;
        }

        public Task<bool> IsCredentialValidAsync(string server, Credential? credential)
        {
            var databaseConnectionTester = new DatabaseConnectionTester(server, credential?.Username, credential?.Password, false, null, null, null);
            return databaseConnectionTester.IsCredentialValidAsync();
        }

        public Task<bool> DoesSqlUserExistsAsync(string username, string server, ICredential adminUser)
        {
            // The arguments are checked before any tester is created, so bad input throws
            // synchronously instead of through the returned task.
            if (adminUser == null)
            {
                throw new ArgumentNullException(nameof(adminUser));
            }

            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(username));
            }

            if (string.IsNullOrEmpty(server))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(server));
            }

            var databaseConnectionTester = new DatabaseConnectionTester(server, adminUser?.Username, adminUser?.Password, false, null, null, null);
            return databaseConnectionTester.DoesSqlUserExistsAsync(username);
        }

        public Task<DatabaseConnectionTestResultInfo> TestAdminCredential(string server, Credential? credential, string? databaseName)
        {
            // Like the permission check, this passes true as the fourth argument, and the tester's
            // messages are written to the log under this method's name.
            var databaseConnectionTester = new DatabaseConnectionTester(server, credential?.Username, credential?.Password, true, databaseName, null, s => _Logger.Log(s, nameof(TestAdminCredential)));
            return databaseConnectionTester.CheckAdminCredentialAsync();
        }
    }
}
