/*
 * Checks whether a SQL Server or Azure SQL endpoint can be used with a given set of credentials,
 * and reports the outcome as a DatabaseConnectionTestResultInfo or throws it inside a
 * SqlServerConnectionTestFailedException. The constructor builds one connection string that every
 * public method reuses. Most checks open a connection through OpenDatabaseAsync, which turns known
 * SqlException numbers into result codes, and then run ordered probes: engine type and minimum
 * version, the machine-name server properties, login mode, whether the database exists, and
 * permissions. When a database name is configured, the admin and legacy checks open a second
 * connection with that database as the initial catalog, to test access, size and an extended
 * version property. Separate methods check whether a login exists, whether the credentials log in
 * at all, and which role memberships go beyond reading and writing data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading.Tasks;

using InfiniTec;

using Microsoft.Data.SqlClient;

using Brarebex;

namespace EvdaDor.Common.Data
{
    /// <summary>
    /// Every field is readonly and set in the constructor, so one instance can run its checks
    /// repeatedly. Each public method opens and disposes its own connections through using blocks.
    /// </summary>
    public class DatabaseConnectionTester
    {
        /// <summary>
        /// Built once by BuildConnectionString. Methods that need a specific initial catalog copy
        /// it into a new SqlConnectionStringBuilder instead of changing it.
        /// </summary>
        private readonly string _ConnectionString;
        /// <summary>
        /// Read only by TestConnectionAsync and TestForMissingAdminPermissionsAsync.
        /// CheckAdminCredentialAsync checks admin permissions whatever this flag holds.
        /// </summary>
        private readonly bool _CredentialsAreAdministrative;
        /// <summary>
        /// Null means no database is targeted: IsDatabasePresentAsync then reports true, and the
        /// second-connection steps are skipped.
        /// </summary>
        private readonly string _DatabaseName;
        private readonly Action<string> _Logger;
        /// <summary>
        /// Name of a database-level extended property. When it is null or empty, no version is
        /// read.
        /// </summary>
        private readonly string _VersionPropertyName;

        /// <summary>
        /// DatabaseVersionIsTooLow picks the minimum from these by engine type: 12.0 for Azure,
        /// 17.0 for Express, and 13.0.4001 for any other engine.
        /// </summary>
        private readonly static Version SqlServerAzure = new(12, 0);
        private readonly static Version SqlServer2016 = new(13, 0, 4001);
        private readonly static Version SqlServer2025 = new(17, 0);

        /// <summary>
        /// Expressed in MB, because GetDatabaseSizeAsync reports MB: 47 × 1024 = 48128.
        /// </summary>
        private const long MaximumToleratedSqlExpressDatabaseSize = 48128L; // 47 GB

        /// <summary>
        /// Holds the same three names that GetMissingAdministrativePermissionsAsync checks, though
        /// that method uses its own literals: CONTROL on the database, and the other two on the
        /// server.
        /// </summary>
        public static IReadOnlyCollection<string> RequiredPermissions { get; } = new HashSet<string>()
        {
            "CREATE ANY DATABASE",
            "ALTER ANY LOGIN",
            "CONTROL"
        };

        public DatabaseConnectionTester(string server, string username, string password, bool credentialsAreAdministrative, string databaseName = null, string versionPropertyName = null, Action<string> logger = null)
        {
            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (server is null || server.Length == 0) { throw new ArgumentNullException(nameof(server)); }

            _CredentialsAreAdministrative = credentialsAreAdministrative;
            _DatabaseName = databaseName;
            _VersionPropertyName = versionPropertyName;
            // A no-op default means the rest of the class can call _Logger without checking for
            // null.
            _Logger = logger ?? (_ => { });
            // This must come after _Logger is assigned, because BuildConnectionString logs through
            // it and would dereference null if called earlier.
            _ConnectionString = BuildConnectionString(server, username, password);
        }

        private string BuildConnectionString(string server, string username, string password)
        {
            _Logger("Testing server " + server);

            // MultipleActiveResultSets and TrustServerCertificate are set for every connection the
            // class opens, because all of them derive from this string.
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = server,
                MultipleActiveResultSets = true,
                TrustServerCertificate = true
            };

            // A null or empty username switches to Windows authentication, and the password
            // argument is then ignored.
            if (string.IsNullOrEmpty(username))
            {
                connectionStringBuilder.IntegratedSecurity = true;

                // Logs the account of the running process, which is the identity integrated
                // security will present.
                _Logger("Using integrated authentication with user " + WindowsIdentity.GetCurrent().Name + ".");
            }
            else
            {
                connectionStringBuilder.IntegratedSecurity = false;
                connectionStringBuilder.UserID = username;
                connectionStringBuilder.Password = password;

                // Writes one asterisk per character, so a 6-character password logs as "******".
                // Only its length is exposed, and a null password logs as "(null)".
                _Logger("Using explicit authentication with user " + username + ", password " + (password != null ? new string('*', password.Length) : "(null)") + ".");
            }

            return connectionStringBuilder.ToString();
        }

        /// <summary>
        /// Opens the given connection and returns Success with a null message. SqlException
        /// failures become a result plus the server message instead of being thrown. Exceptions of
        /// any other type propagate to the caller.
        /// </summary>
        private async Task<(DatabaseConnectionTestResult, string)> OpenDatabaseAsync(DbConnection connection)
        {
            try
            {
                _Logger("Opening connection");
                await connection.OpenAsync();

                _Logger("Done.");

                return (DatabaseConnectionTestResult.Success, null);
            }
            catch (SqlException ex) when (Enum.IsDefined(typeof(SqlErrorCode), (SqlErrorCode)ex.Number))
            {
                DatabaseConnectionTestResult result;
                // Only ConnectFailed maps to ConnectionFailed. Every other listed code, including
                // disabled, locked or expired accounts and the inability to open the database,
                // maps to LoginFailed.
                switch ((SqlErrorCode)ex.Number)
                {
                    case SqlErrorCode.LoginFailed:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.ConnectFailed:
                        result = DatabaseConnectionTestResult.ConnectionFailed;
                        break;

                    case SqlErrorCode.AccountDisabled:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.InvalidUser:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.UntrustedWindowsDomain:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.CannotOpenDatabase:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.WindowsLoginRequired:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.InvalidLogin:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.AccountLocked:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.TooManyUsers:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.WorkstationLimitExceeded:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.MissingLicenses:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.UserIsLockedOut:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.LoginPasswordExpired:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.LoginPasswordChangedRequired:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    case SqlErrorCode.WindowsAuthenticationNotSupported:
                        result = DatabaseConnectionTestResult.LoginFailed;
                        break;

                    // A number that is defined in SqlErrorCode but has no case here throws, rather
                    // than returning a result.
                    default:
                        throw new ArgumentOutOfRangeException(nameof(ex.Number));
                }

                // This path returns without logging, unlike the general catch below.
                return (result, ex.Message);
            }
            catch (SqlException ex)
            {
                // Unmapped SQL errors are logged with their formatted exception before being
                // reduced to SqlError.
                _Logger("Connection failed. Error: " + ex.FormatException());

                return (DatabaseConnectionTestResult.SqlError, ex.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one of the three server properties is non-null. The COALESCE
        /// chain tries machinename first, then ComputerNamePhysicalNetBIOS, then SERVERNAME.
        /// </summary>
        private async Task<bool> IsDatabaseMachineNameOkAsync(SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand("SELECT COALESCE(ServerProperty('machinename'), COALESCE(ServerProperty('ComputerNamePhysicalNetBIOS'), ServerProperty('SERVERNAME')))", connection))
            using (SqlDataReader reader = await command.ExecuteReaderAsync())
            {
                // A missing row and an all-NULL result are treated the same, as an invalid machine
                // name.
                if (!reader.Read() || reader.IsDBNull(0))
                {
                    _Logger("Machine name is invalid.");

                    return false;
                }
                else
                {
                    _Logger("Machine name is okay.");

                    return true;
                }
            }
        }

        /// <summary>
        /// Returns the required permission names that the current login lacks; an empty set means
        /// nothing is missing. An existing named database is checked for CONTROL. Otherwise the
        /// server is checked for the rights needed to create the database and logins.
        /// </summary>
        private async Task<IReadOnlyCollection<string>> GetMissingAdministrativePermissionsAsync(SqlConnection connection, string databaseName, bool databaseExists)
        {
            _Logger("Checking permission required permissions.");

            // If the database does not exist, check server permissions
            if (databaseName != null && databaseExists)
            {
                // Switch to the database to query database permission
                connection.ChangeDatabase(databaseName);

                HashSet<string> databasePermissions = await GetPermissionsAsync(connection, databaseName, "DATABASE");
                HashSet<string> requiredPermissions = new HashSet<string> { "CONTROL" };

                _Logger($@"Got these database permissions for {databaseName}: {databasePermissions.Join(", ")}");
                // ExceptWith removes what the login holds. For example, if fn_my_permissions lists
                // CONTROL, the result is empty.
                requiredPermissions.ExceptWith(databasePermissions);
                _Logger($@"Missing permissions on {databaseName}: {requiredPermissions.Join(", ")}");
                return requiredPermissions;
            }
            else
            {
                // Passing a null entity with class SERVER asks fn_my_permissions for server-wide
                // effective permissions.
                HashSet<string> serverPermissions = await GetPermissionsAsync(connection, null, "SERVER");
                _Logger($@"Got these database permissions for the server: {serverPermissions.Join(", ")}");
                // If the login holds CREATE ANY DATABASE but not ALTER ANY LOGIN, the returned set
                // is { "ALTER ANY LOGIN" }.
                HashSet<string> requiredPermissions = new HashSet<string> { "CREATE ANY DATABASE", "ALTER ANY LOGIN" };
                requiredPermissions.ExceptWith(serverPermissions);
                _Logger($@"Missing permissions on the server: {requiredPermissions.Join(", ")}");
                return requiredPermissions;
            }
        }

        /// <summary>
        /// Runs fn_my_permissions for the current login and collects permission_name values into a
        /// set, so repeated names appear once. A null entity is sent as DBNull.Value, because
        /// AddWithValue needs a non-null value.
        /// </summary>
        private static async Task<HashSet<string>> GetPermissionsAsync(SqlConnection connection, string entity, string @class)
        {
            using (SqlCommand command = new SqlCommand("SELECT permission_name FROM fn_my_permissions(@entity, @class)", connection))
            {
                command.Parameters.AddWithValue("@entity", (object)entity ?? DBNull.Value);
                command.Parameters.AddWithValue("@class", @class);

                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    HashSet<string> allPermissions = new HashSet<string>();

                    while (await reader.ReadAsync())
                    {
                        allPermissions.Add(reader.GetString(0));
                    }

                    return allPermissions;
                }
            }
        }

        /// <summary>
        /// Checks membership of the current user in db_datareader and db_datawriter in the
        /// connection's current database. Both must be nonzero to return true.
        /// </summary>
        private async Task<bool> IsDataReaderAndWriterAsync(SqlConnection connection)
        {
            _Logger("Checking permissions for non-admin account.");

            using (SqlCommand command = new SqlCommand("SELECT IS_ROLEMEMBER('db_datareader'), IS_ROLEMEMBER('db_datawriter')", connection))
            using (SqlDataReader result = await command.ExecuteReaderAsync())
            {
                // The query always yields exactly one row, so the result of ReadAsync is not
                // checked.
                await result.ReadAsync();

                if (result.GetInt32(0) == 0 || result.GetInt32(1) == 0)
                {
                    _Logger("Permissions not sufficient..");

                    return false;
                }

                _Logger("Permissions are sufficient.");

                return true;
            }
        }

        /// <summary>
        /// Runs the full admin check in a fixed order. On the server connection it opens, reads the
        /// engine type, checks the version, the machine name, login mode, database presence and,
        /// except on Azure, permissions. With a database name configured, it then opens that
        /// database, checks Express size and reads the version property. The first failing step
        /// returns its result.
        /// </summary>
        public async Task<DatabaseConnectionTestResultInfo> CheckAdminCredentialAsync()
        {
            try
            {
                DatabaseConnectionTestResult result;
                string message;
                bool isSqlServerAuthenticationEnabled;
                EngineType engineType;
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (result, message) = await OpenDatabaseAsync(connection);

                    if (result != DatabaseConnectionTestResult.Success)
                    {
                        // The third argument is true only when the failure was LoginFailed, and
                        // false for ConnectionFailed or SqlError.
                        return new DatabaseConnectionTestResultInfo(result, message, result == DatabaseConnectionTestResult.LoginFailed, null, null);
                    }

                    // The engine type is read before the version check because the minimum version
                    // depends on it.
                    engineType = await connection.GetEngineTypeAsync();

                    _Logger($@"Running on Azure: {engineType == EngineType.Azure}");

                    // ServerVersion is a dotted string. For example "13.00.4001" parses to
                    // 13.0.4001, which equals the non-Azure minimum and passes.
                    Version version = new Version(connection.ServerVersion);

                    _Logger($@"Server version is {version}");

                    if (DatabaseVersionIsTooLow(version, engineType, out var failureResult))
                    {
                        return failureResult;
                    }

                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty, null, null, null, null);
                    }

                    // The login-mode query needs an open connection. On Azure it returns true
                    // without querying.
                    isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);

                    _Logger($@"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Azure skips the permission check entirely, so InsufficientPermissions is
                    // never returned for Azure here.
                    if (engineType != EngineType.Azure)
                    {
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);

                        if (missingPermissions.Any())
                        {
                            _Logger("Permissions missing. Aborting.");

                            // The missing names are passed through so callers can show exactly
                            // what to grant.
                            return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, true, false, missingPermissions);
                        }
                    }

                    // With no database name configured, IsDatabasePresentAsync returned true, so
                    // this early exit never fires in that case.
                    if (!isDatabasePresent)
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure, null);
                    }
                }

                // A second connection is opened with the database as its initial catalog, so the
                // login is tested for opening that specific database, not just the server.
                if (_DatabaseName != null)
                {
                    _Logger("Checking database.");

                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString)
                    {
                        InitialCatalog = _DatabaseName
                    };

                    using (SqlConnection connection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                    {
                        (result, message) = await OpenDatabaseAsync(connection);

                        if (result != DatabaseConnectionTestResult.Success)
                        {
                            return new DatabaseConnectionTestResultInfo(result, message, isSqlServerAuthenticationEnabled, null, null);
                        }

                        // The engine-type test comes first, so the size query only ever runs on
                        // Express.
                        if (engineType == EngineType.Express && await GetDatabaseSizeAsync(connection) > MaximumToleratedSqlExpressDatabaseSize)
                        {
                            return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.DatabaseToLarge, null, null, false, null);
                        }

                        if (_VersionPropertyName.IsNotNullOrEmpty())
                        {
                            // The version-property result replaces the generic success below. It
                            // is only built when a property name is configured.
                            return new DatabaseConnectionTestResultInfo(await GetDatabaseVersionAsync(connection), isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                        }
                    }
                }

                // Reached when there is no database name, or when there is a database but no
                // version property name. The version is passed as null.
                return new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
            }
            catch (SqlException ex)
            {
                // Catches SqlException thrown by the probe queries. Failures while opening
                // connections were already turned into results by OpenDatabaseAsync.
                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message, null, null, null);
            }
        }

        /// <summary>
        /// Returns the used space, in MB, of the first non-log file in the current database.
        /// </summary>
        private async Task<int> GetDatabaseSizeAsync(SqlConnection connection)
        {
            SqlCommand command = connection.CreateCommand();
            // SIZE is in 8-KB pages, and 128 pages make 1 MB. The expression reduces to SPACEUSED
            // / 128.0 truncated to INT; for example, 6,400,000 used pages gives 50000 MB, which
            // exceeds 48128.
            command.CommandText = "SELECT CONVERT(INT, A.SIZE / 128.0 - ((SIZE / 128.0) - CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT) / 128.0)) FROM sys.database_files A WHERE A.TYPE_DESC NOT LIKE 'LOG'";

            SqlDataReader reader = await command.ExecuteReaderAsync();
            // Only the first row is read, so with several data files only one of them is counted.
            await reader.ReadAsync();

            int result = reader.GetInt32(0);

            _Logger($"The database size of {_DatabaseName} is {result} MB.");

            return result;
        }

        /// <summary>
        /// Same flow as CheckAdminCredentialAsync, but _CredentialsAreAdministrative decides the
        /// checks. Admin credentials get the permission check. Other credentials must instead hold
        /// db_datareader and db_datawriter in the target database. There is no Express size check.
        /// </summary>
        [Obsolete("Obsoleted as of V14. Use the CheckAdminCredentialAsync or CheckRuntimeCredentialAsync methods.")]
        public async Task<DatabaseConnectionTestResultInfo> TestConnectionAsync()
        {
            try
            {
                bool isSqlServerAuthenticationEnabled;
                EngineType engineType;
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (DatabaseConnectionTestResult result, string message) = await OpenDatabaseAsync(connection);

                    if (result != DatabaseConnectionTestResult.Success)
                    {
                        // Unlike CheckAdminCredentialAsync, a login failure here leaves the third
                        // argument null.
                        return new DatabaseConnectionTestResultInfo(result, message, null, null, null);
                    }

                    engineType = await connection.GetEngineTypeAsync();

                    _Logger($@"Running on Azure: {engineType == EngineType.Azure}");

                    Version version = new Version(connection.ServerVersion);

                    _Logger($@"Server version is {version}");

                    if (DatabaseVersionIsTooLow(version, engineType, out var failureResult))
                    {
                        return failureResult;
                    }

                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty, null, null, null, null);
                    }

                    isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);

                    _Logger($@"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Non-administrative credentials skip the server and database permission
                    // lookup here; their role check happens on the second connection.
                    if (_CredentialsAreAdministrative && engineType != EngineType.Azure)
                    {
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);

                        if (missingPermissions.Any())
                        {
                            _Logger("Permissions missing. Aborting.");

                            return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, true, false, missingPermissions);
                        }
                    }

                    if (!isDatabasePresent)
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure, null);
                    }
                }

                if (_DatabaseName != null)
                {
                    _Logger("Checking database.");

                    SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString)
                    {
                        InitialCatalog = _DatabaseName
                    };

                    using (SqlConnection connection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                    {
                        (DatabaseConnectionTestResult result, string message) = await OpenDatabaseAsync(connection);

                        if (result != DatabaseConnectionTestResult.Success)
                        {
                            return new DatabaseConnectionTestResultInfo(result, message, isSqlServerAuthenticationEnabled, null, null);
                        }

                        // The role check runs on the connection opened with the database as
                        // initial catalog, so IS_ROLEMEMBER applies to that database.
                        if (!_CredentialsAreAdministrative)
                        {
                            if (!await IsDataReaderAndWriterAsync(connection))
                            {
                                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure, null);
                            }
                        }

                        if (_VersionPropertyName.IsNotNullOrEmpty())
                        {
                            return new DatabaseConnectionTestResultInfo(await GetDatabaseVersionAsync(connection), isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                        }
                    }
                }

                return new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
            }
            catch (SqlException ex)
            {
                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message, null, null, null);
            }
        }

        /// <summary>
        /// Returns a set only when permissions are missing. Every other outcome, including one
        /// where all checks pass, is thrown as SqlServerConnectionTestFailedException carrying the
        /// result. Callers must therefore catch it to see success.
        /// </summary>
        public async Task<IReadOnlyCollection<string>> TestForMissingAdminPermissionsAsync()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (DatabaseConnectionTestResult result, string message) = await OpenDatabaseAsync(connection);

                    if (result != DatabaseConnectionTestResult.Success)
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(result, message, null, null, null));
                    }

                    EngineType engineType = await connection.GetEngineTypeAsync();

                    _Logger($@"Running on Azure: {engineType == EngineType.Azure}");

                    Version version = new Version(connection.ServerVersion);

                    _Logger($@"Server version is {version}");

                    if (DatabaseVersionIsTooLow(version, engineType, out var failureResult))
                    {
                        throw new SqlServerConnectionTestFailedException(failureResult);
                    }

                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty, null, null, null, null));
                    }

                    bool isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);

                    _Logger($@"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Without administrative credentials, or on Azure, no permissions are checked,
                    // so the method always ends in one of the throws below.
                    if (_CredentialsAreAdministrative && engineType != EngineType.Azure)
                    {
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);

                        if (missingPermissions.Any())
                        {
                            _Logger($"The following permissions are missing: {missingPermissions.Join(", ")}");
                            return missingPermissions;
                        }
                    }

                    if (!isDatabasePresent)
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure, null));
                    }

                    // Every check passed and no permission was missing. The outcome still leaves
                    // through an exception, with a null version.
                    throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure));
                }
            }
            catch (SqlException ex)
            {
                // SQL errors from the probes are wrapped in the same exception type as the other
                // failures.
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message, null, null, null));
            }
        }

        /// <summary>
        /// Reads the configured extended property on the current database and parses it as a
        /// Version. A missing property yields new Version(), which is 0.0. A malformed value makes
        /// the Version constructor throw, and that exception is not caught here.
        /// </summary>
        private async Task<Version> GetDatabaseVersionAsync(SqlConnection connection)
        {
            _Logger("Determining version property.");

            using (SqlCommand command = new SqlCommand("SELECT value FROM sys.fn_listextendedproperty (@Name, null, null, null, null, null, default)", connection))
            {
                command.Parameters.AddWithValue("@Name", _VersionPropertyName);

                // ExecuteScalarAsync returns null when the function returns no row, which is the
                // case checked next.
                string version = (string)await command.ExecuteScalarAsync();

                if (version == null)
                {
                    return new Version();
                }

                Version result = new Version(version);

                _Logger($@"Version is {result}.");

                return result;
            }
        }

        /// <summary>
        /// Returns true for Azure without querying. Otherwise it reads the LoginMode registry value
        /// through xp_instance_regread and returns false if no row comes back.
        /// </summary>
        private async Task<bool> IsSqlServerAuthenticationEnabledAsync(EngineType engineType, SqlConnection connection)
        {
            // Not supported on Azure
            if (engineType == EngineType.Azure)
            {
                return true;
            }

            _Logger("Checking SQL Server login.");

            using (SqlCommand command = new SqlCommand("EXEC xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer', N'LoginMode'", connection))
            using (SqlDataReader reader = await command.ExecuteReaderAsync())
            {
                // Column 0 of the result is the value name and column 1 holds its data, hence the
                // index 1 below.
                if (!await reader.ReadAsync())
                {
                    return false;
                }

                // Mixed mode
                return reader.GetInt32(1) == 2;
            }
        }

        /// <summary>
        /// Checks the configured database name.
        /// </summary>
        private Task<bool> IsDatabasePresentAsync(SqlConnection connection)
        {
            return IsDatabasePresentAsync(_DatabaseName, connection);
        }

        private async Task<bool> IsDatabasePresentAsync(string databaseName, SqlConnection connection)
        {
            // A null name counts as present, so callers that have no database continue as if it
            // existed.
            if (databaseName == null)
            {
                return true;
            }

            _Logger("Checking whether database " + databaseName + " exists.");

            using (SqlCommand command = new SqlCommand("SELECT COUNT(name) FROM dbo.sysdatabases WHERE name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", databaseName);

                // COUNT returns an int, so the cast is exact. Any nonzero count means the database
                // exists.
                if ((int)await command.ExecuteScalarAsync() == 0)
                {
                    _Logger("Database does not exist.");
                    return false;
                }
            }

            _Logger("Database is present.");

            return true;
        }

        /// <summary>
        /// Returns true and sets result when the server is below the minimum for its engine type;
        /// otherwise result is set to null.
        /// </summary>
        private bool DatabaseVersionIsTooLow(Version version, EngineType engineType, out DatabaseConnectionTestResultInfo result)
        {
            Version minimumToleratedVersion = engineType switch
            {
                EngineType.Express => SqlServer2025,
                EngineType.Azure => SqlServerAzure,
                _ => SqlServer2016
            };

            // Version ordering compares component by component. For example, a non-Express,
            // non-Azure server at 12.0.6024 is below 13.0.4001 and fails. An Express server at
            // 16.0.1000 is below 17.0 and also fails.
            if (version < minimumToleratedVersion)
            {
                _Logger("SQL Server version too low.");

                result = new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlServerVersionToLow, null, null, engineType == EngineType.Azure, null);
                return true;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Checks the server login list for the given name and returns true only when the count is
        /// exactly 1. Open failures and SQL errors are thrown as
        /// SqlServerConnectionTestFailedException.
        /// </summary>
        public async Task<bool> DoesSqlUserExistsAsync(string username)
        {
            if (string.IsNullOrEmpty(username)) { throw new ArgumentException("Value cannot be null or empty.", nameof(username)); }

            try
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);

                using (SqlConnection connection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                {
                    (DatabaseConnectionTestResult result, string message) = await OpenDatabaseAsync(connection);

                    if (result != DatabaseConnectionTestResult.Success)
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(result, message, null, null, null));
                    }

                    using (SqlCommand command = new SqlCommand("select count(*) from master.dbo.syslogins where name = @User", connection))
                    {
                        command.Parameters.AddWithValue("@User", username);

                        // Name comparison follows the server collation, because the name is passed
                        // as a parameter and compared in SQL.
                        return (int)await command.ExecuteScalarAsync() == 1;
                    }
                }
            }
            catch (SqlException e)
            {
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, e.Message, null, null, null));
            }
        }

        /// <summary>
        /// Distinguishes wrong credentials from other problems. Success returns true, any code
        /// mapped to LoginFailed returns false, and ConnectionFailed or SqlError is thrown.
        /// </summary>
        public async Task<bool> IsCredentialValidAsync()
        {
            try
            {
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);

                using (SqlConnection connection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
                {
                    (DatabaseConnectionTestResult result, string message) = await OpenDatabaseAsync(connection);

                    switch (result)
                    {
                        case DatabaseConnectionTestResult.Success:
                            return true;

                        case DatabaseConnectionTestResult.LoginFailed:
                            return false;

                        default:
                            throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(result, message, null, null, null));
                    }
                }
            }
            catch (SqlException e)
            {
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, e.Message, null, null, null));
            }
        }

        /// <summary>
        /// Lists memberships that go beyond plain data access for the given user. Any server role
        /// membership adds ServerRoles. Any database role other than db_datareader or db_datawriter
        /// adds an entry for that database. No try/catch wraps this method, so a SqlException
        /// reaches the caller unwrapped.
        /// </summary>
        public async Task<IReadOnlyList<ExcessivePermission>> GetExcessivePermissionsForSqlUserAsync(string username, IEnumerable<string> databaseNames)
        {
            List<ExcessivePermission> result = new List<ExcessivePermission>();

            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);

            using (SqlConnection connection = new SqlConnection(sqlConnectionStringBuilder.ConnectionString))
            {
                // Opened directly rather than through OpenDatabaseAsync, so login and connection
                // failures surface as SqlException.
                await connection.OpenAsync();

                using (SqlCommand serverRolesQuery = connection.CreateCommand())
                {
                    // Counts rows where the user is a member of a principal of type R, which is a
                    // server role.
                    serverRolesQuery.CommandText = "SELECT COUNT(*) FROM master.sys.server_role_members rm INNER JOIN master.sys.server_principals r ON r.principal_id = rm.role_principal_id AND r.type = 'R' INNER JOIN master.sys.server_principals m ON m.principal_id = rm.member_principal_id WHERE m.name = @username";
                    serverRolesQuery.Parameters.AddWithValue("@username", username);

                    if ((int)await serverRolesQuery.ExecuteScalarAsync() != 0)
                    {
                        result.Add(ExcessivePermission.ServerRoles);
                    }

                    // Each name is checked in turn. A name listed twice is queried twice and can
                    // be added twice.
                    foreach (string databaseName in databaseNames)
                    {
                        // Databases that do not exist are skipped silently instead of failing the
                        // call.
                        if (await IsDatabasePresentAsync(databaseName, connection))
                        {
                            // The connection stays in the last database switched to. The next
                            // presence check therefore runs from there, and the role query below
                            // runs inside the current database.
                            connection.ChangeDatabase(databaseName);

                            using (SqlCommand databaseRolesQuery = connection.CreateCommand())
                            {
                                // Matches by database principal name, which is assumed to equal
                                // the login name passed in. Reader and writer role memberships are
                                // excluded.
                                databaseRolesQuery.CommandText = "select COUNT(*) from [sys].[database_role_members] drm inner join [sys].[database_principals] rp on rp.principal_id = drm.role_principal_id inner join [sys].[database_principals] dp on dp.principal_id = drm.member_principal_id where dp.name = @username and rp.name not in ('db_datareader', 'db_datawriter')";
                                databaseRolesQuery.Parameters.AddWithValue("@username", username);

                                if ((int)await databaseRolesQuery.ExecuteScalarAsync() != 0)
                                {
                                    result.Add(ExcessivePermission.ForDatabase(databaseName));
                                }
                            }
                        }
                    }
                }
            }

            // An empty list means no excessive memberships were found in any checked database.
            return result;
        }
    }
}
