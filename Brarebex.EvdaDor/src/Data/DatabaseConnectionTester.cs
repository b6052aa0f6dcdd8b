using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;

using InfiniTec;

using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Data
{
    /// <summary>
    /// This class tries to connect to the given credentials. If that is possible this credentials can be
    /// used to manage or use the database.
    /// </summary>
    public class DatabaseConnectionTester
    {
        /// <summary>
        /// Built once by BuildConnectionString from the server and credentials, with no initial
        /// catalog; methods that need the target database derive a copy with InitialCatalog set
        /// rather than changing this value.
        /// </summary>
        private readonly string _ConnectionString;
        /// <summary>
        /// Read only by TestConnectionAsync and TestForMissingAdminPermissionsAsync: when true they
        /// run the permission comparison, and when false TestConnectionAsync checks
        /// db_datareader/db_datawriter membership instead. CheckAdminCredentialAsync ignores it and
        /// compares permissions on every non-Azure engine.
        /// </summary>
        private readonly bool _CredentialsAreAdministrative;
        /// <summary>
        /// May be null; then IsDatabasePresentAsync reports the database as present, permissions
        /// are compared at server level, and the second, database-scoped connection is skipped.
        /// </summary>
        private readonly string _DatabaseName;
        private readonly Action<string> _Logger;
        /// <summary>
        /// Name of a database-level extended property holding a version string; null or empty skips
        /// GetDatabaseVersionAsync, and the results then carry a null version.
        /// </summary>
        private readonly string _VersionPropertyName;

        /// <summary>
        /// Minimum versions compared against SqlConnection.ServerVersion in DatabaseVersionIsToLow:
        /// Azure needs 12.0, Express needs 16.0, and every other engine type needs 13.0.4001.
        /// </summary>
        private static readonly Version SqlServerAzure = new Version(12, 0);
        private static readonly Version SqlServer2016 = new Version(13, 0, 4001);
        private static readonly Version SqlServer2022 = new Version(16, 0);
        /// <summary>
        /// Union of the names that GetMissingAdministrativePermissionsAsync checks, although that
        /// method builds its own sets: CONTROL on the database, and the other two on the server.
        /// </summary>
        public static IReadOnlyCollection<string> RequiredPermissions { get; } = new HashSet<string>(new[] { "CREATE ANY DATABASE", "ALTER ANY LOGIN", "CONTROL" });

        /// <summary>
        /// Maximum database size in MB before problems with SQL Express (7 GB)
        /// </summary>
        private const long MaximumToleratedSqlExpressDatabaseSize = 7168L;

        /// <summary>
        /// Creates a new tester for the given server connection with or without a database
        /// and tests how the server responses.
        /// </summary>
        /// <param name="server">The SQL server.</param>
        /// <param name="username">The username for the SQL database. Can be NULL to use integrated authentication.</param>
        /// <param name="password">The password for the SQL database. Can be NULL to use integrated authentication.</param>
        /// <param name="credentialsAreAdministrative">True if the connection credentials have administrative privileges.</param>
        /// <param name="databaseName">The optional database to be used. Can be NULL if only the server connection should be tested.</param>
        /// <param name="versionPropertyName">The optional name of the version property. If this parameter is NULL the current version of the database will not be read.</param>
        /// <param name="logger">The optional logger.</param>
        public DatabaseConnectionTester(string server,
                                        string username,
                                        string password,
                                        bool credentialsAreAdministrative,
                                        string databaseName = null,
                                        string versionPropertyName = null,
                                        Action<string> logger = null)
        {
            // Only the server is validated here, and an empty string is rejected as well as null,
            // both with ArgumentNullException; a null username selects integrated authentication
            // in BuildConnectionString.
            if (string.IsNullOrEmpty(server))
                throw new ArgumentNullException(nameof(server));

            _CredentialsAreAdministrative = credentialsAreAdministrative;
            _DatabaseName = databaseName;
            _VersionPropertyName = versionPropertyName;
            // The no-op default lets every later _Logger call skip a null check; it has to be
            // assigned before BuildConnectionString runs, because that method already logs and
            // would otherwise invoke a null delegate.
            _Logger = logger ?? (_ => { });

            _ConnectionString = BuildConnectionString(server, username, password);
        }

        private string BuildConnectionString(string server, string username, string password)
        {
            _Logger($"Testing server {server}");

            // MultipleActiveResultSets allows several open readers on one connection; no initial
            // catalog is set, so these connections start in the login's default database.
            SqlConnectionStringBuilder result = new SqlConnectionStringBuilder
            {
                DataSource = server,
                MultipleActiveResultSets = true
            };

            // A null or empty username switches to integrated security with the current Windows
            // identity, and the password is then not used at all.
            if (string.IsNullOrEmpty(username))
            {
                result.IntegratedSecurity = true;
                _Logger($"Using integrated authentication with user {WindowsIdentity.GetCurrent().Name}.");
            }
            else
            {
                result.IntegratedSecurity = false;
                result.UserID = username;
                result.Password = password;

                // The password is logged only as asterisks of the same length, e.g. a
                // six-character password appears as ******, or as (null) when none was given.
                _Logger($"Using explicit authentication with user {username}, password {(password == null ? "(null)" : new string('*', password.Length))}.");
            }

            return result.ConnectionString;
        }

        /// <summary>
        /// Opens the connection and turns login-related SqlException numbers into a result plus the
        /// server message instead of throwing. Numbers not defined in SqlErrorCode go to the second
        /// handler and become SqlError; exceptions of other types propagate unchanged.
        /// </summary>
        private async Task<(DatabaseConnectionTestResult result, string message)> OpenDatabaseAsync(DbConnection connection)
        {
            try
            {
                _Logger("Opening connection");
                await connection.OpenAsync();
                _Logger("Done.");

                return (DatabaseConnectionTestResult.Success, null);
            }
            // Handling of login failures: https://docs.microsoft.com/en-us/sql/relational-databases/errors-events/database-engine-events-and-errors
            catch (SqlException ex) when (Enum.IsDefined(typeof(SqlErrorCode), ex.Number))
            {
                // The exception filter guarantees the cast yields a defined member; ConnectFailed
                // is the only member mapped to ConnectionFailed, and every other listed member
                // becomes LoginFailed.
                switch ((SqlErrorCode)ex.Number)
                {
                    case SqlErrorCode.LoginFailed:
                        return (DatabaseConnectionTestResult.LoginFailed, ex.Message);

                    case SqlErrorCode.ConnectFailed:
                        return (DatabaseConnectionTestResult.ConnectionFailed, ex.Message);

                    case SqlErrorCode.AccountDisabled:
                    case SqlErrorCode.InvalidUser:
                    case SqlErrorCode.UntrustedWindowsDomain:
                    case SqlErrorCode.CannotOpenDatabase:
                    case SqlErrorCode.WindowsLoginRequired:
                    case SqlErrorCode.InvalidLogin:
                    case SqlErrorCode.AccountLocked:
                    case SqlErrorCode.TooManyUsers:
                    case SqlErrorCode.WorkstationLimitExceeded:
                    case SqlErrorCode.MissingLicenses:
                    case SqlErrorCode.UserIsLockedOut:
                    case SqlErrorCode.LoginPasswordExpired:
                    case SqlErrorCode.LoginPasswordChangedRequired:
                    case SqlErrorCode.WindowsAuthenticationNotSupported:
                        return (DatabaseConnectionTestResult.LoginFailed, ex.Message);

                    default:
                        // A defined SqlErrorCode member that is not listed above escapes as
                        // ArgumentOutOfRangeException, which the callers' SqlException handlers do
                        // not catch.
                        throw new ArgumentOutOfRangeException(nameof(SqlException.Number));
                }
            }
            catch (SqlException ex)
            {
                // The full exception is logged here because the caller only receives ex.Message.
                _Logger($"Connection failed. Error: {ex.FormatException()}");
                return (DatabaseConnectionTestResult.SqlError, ex.Message);
            }
        }

        /// <summary>
        /// The tester tries to connect to the database with full mode. This means all test are made. This function should
        /// be used for testing the connection with administrative privileges since the permissions and the database
        /// existence are checked.
        /// </summary>
        public async Task<DatabaseConnectionTestResultInfo> CheckAdminCredentialAsync()
        {
            try
            {
                // Both locals are assigned inside the first using block and read after it; every
                // path that leaves the block earlier returns, so they are definitely assigned once
                // the database-scoped checks run.
                bool isSqlServerAuthenticationEnabled;
                EngineType engineType;
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                    if (testResult != DatabaseConnectionTestResult.Success)
                    {
                        // A failed open returns at once; the third argument is true exactly when
                        // the failure was LoginFailed.
                        return new DatabaseConnectionTestResultInfo(testResult, errorMessage, testResult == DatabaseConnectionTestResult.LoginFailed, null);
                    }

                    // Engine type steers everything that follows: the minimum version, whether the
                    // auth mode is queried, whether permissions are compared and whether the
                    // Express size limit applies.
                    engineType = await connection.GetEngineTypeAsync();
                    _Logger($@"Running on Azure: {(engineType == EngineType.Azure)}");

                    // ServerVersion has the form major.minor.build, e.g. "13.00.4001" parses to
                    // 13.0.4001, which equals the minimum for engines other than Express and Azure
                    // and therefore passes.
                    Version version = new Version(connection.ServerVersion);
                    _Logger($"Server version is {version}");

                    if (DatabaseVersionIsToLow(version, engineType, out DatabaseConnectionTestResultInfo infoInTooLowCase))
                    {
                        return infoInTooLowCase;
                    }

                    // This runs after the version check, so a server that is too old reports
                    // SqlServerVersionToLow even if its machine name is also missing.
                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty);
                    }

                    isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);
                    _Logger($"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    // With no database name configured this is always true, which carries the flow
                    // past the SuccessButDatabaseDoesNotExist return.
                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Azure uses exclusively SQL Auth and we can't detect any permission issue on a container basis, so
                    // only check without Azure. Azure requires the setup to be done from outside of Azure. This means we
                    // need to check this for non AZURE connections.
                    if (engineType != EngineType.Azure)
                    {
                        // Checks CONTROL on the database when it exists, otherwise CREATE ANY
                        // DATABASE and ALTER ANY LOGIN on the server; the database case switches
                        // this connection's current database, which does not affect later steps
                        // because the connection is disposed when the block ends.
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);
                        if (missingPermissions.Any())
                        {
                            _Logger("Permissions missing. Aborting.");
                            return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, true, false, missingPermissions);
                        }
                    }

                    // Reachable only with a database name that was not found: the server login
                    // works, and the caller learns that the database does not exist yet.
                    if (!isDatabasePresent)
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                    }
                }

                // The server connection is closed by now; a fresh connection with InitialCatalog
                // set proves the login can open the database itself, e.g. a CannotOpenDatabase
                // error is returned here as LoginFailed by OpenDatabaseAsync.
                if (_DatabaseName != null)
                {
                    _Logger("Checking database.");
                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString)
                    {
                        InitialCatalog = _DatabaseName
                    };
                    using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
                    {
                        (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                        if (testResult != DatabaseConnectionTestResult.Success)
                        {
                            return new DatabaseConnectionTestResultInfo(testResult, errorMessage, isSqlServerAuthenticationEnabled, null);
                        }

                        // Database size has to be checked, because of the limits in SQL express,
                        // thus in an update, SQL Express can fail late in the "Update" process.
                        if (engineType == EngineType.Express)
                        {
                            // Only Express is size-checked, and only on the database-scoped
                            // connection, because the query reads the current database's files.
                            int databaseSize = await GetDatabaseSizeAsync(connection);

                            // The limit is 7 × 1024 = 7168 MB; a database using 7200 MB returns
                            // DatabaseToLarge, while exactly 7168 still passes.
                            if (databaseSize > MaximumToleratedSqlExpressDatabaseSize)
                            {
                                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.DatabaseToLarge, null, null, false);
                            }
                        }

                        // Without a property name the flow falls through to the final return with
                        // a null version.
                        if (StringExtension.IsNotNullOrEmpty(_VersionPropertyName))
                        {
                            return new DatabaseConnectionTestResultInfo(await GetDatabaseVersionAsync(connection), isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                        }
                    }
                }

                // Reached when no database name is set or no version property name is given; the
                // first argument is the null version.
                return new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
            }
            catch (SqlException ex)
            {
                // Query failures after a successful open (machine name, auth mode, permissions,
                // size, version) end up here as SqlError; non-SQL exceptions, such as a malformed
                // version string, propagate.
                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message);
            }
        }

        private async Task<int> GetDatabaseSizeAsync(SqlConnection connection)
        {
            SqlCommand command = connection.CreateCommand();
            // sys.database_files.size and FILEPROPERTY 'SPACEUSED' count 8 KB pages, so dividing
            // by 128 gives MB; size/128 − (size/128 − used/128) reduces to used/128, e.g. 921600
            // used pages give 7200 MB. The TYPE_DESC filter leaves out log files.
            command.CommandText = @"SELECT CONVERT(INT, A.SIZE / 128.0 - ((SIZE / 128.0) - CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT) / 128.0)) FROM sys.database_files A WHERE A.TYPE_DESC NOT LIKE 'LOG'";

            SqlDataReader reader = await command.ExecuteReaderAsync();

            await reader.ReadAsync();
            // CONVERT(INT, ...) in the query makes column 0 an int, which matches GetInt32.
            int result = reader.GetInt32(0);
            _Logger($"The database size of {_DatabaseName} is {result} MB.");
            return result;
        }

        /// <summary>
        /// The old test procedure. This is not used any more and only for compatibility in individual cases. 
        /// </summary>
        [Obsolete("Obsoleted as of V14. Use the CheckAdminCredentialAsync or CheckRuntimeCredentialAsync methods.")]
        public async Task<DatabaseConnectionTestResultInfo> TestConnectionAsync()
        {
            // Follows the same chain as CheckAdminCredentialAsync with three differences: the
            // permission comparison needs _CredentialsAreAdministrative, non-administrative
            // credentials must instead hold db_datareader and db_datawriter in the target
            // database, and Express size is not checked.
            try
            {
                bool isSqlServerAuthenticationEnabled;
                EngineType engineType;
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                    if (testResult != DatabaseConnectionTestResult.Success)
                    {
                        // Unlike CheckAdminCredentialAsync, a failed open carries only the result
                        // and the message.
                        return new DatabaseConnectionTestResultInfo(testResult, errorMessage);
                    }

                    engineType = await connection.GetEngineTypeAsync();
                    _Logger($@"Running on Azure: {(engineType == EngineType.Azure)}");

                    Version version = new Version(connection.ServerVersion);
                    _Logger($"Server version is {version}");

                    if (DatabaseVersionIsToLow(version, engineType, out DatabaseConnectionTestResultInfo result))
                    {
                        return result;
                    }

                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty);
                    }

                    isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);
                    _Logger($"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Azure uses excusively SQL Auth and we can't detect any permission issue on a container basis, so
                    // only check without Azure. Azure requires the setup to be done from outside of Azure. This means we
                    // need to check this for non AZURE connections.
                    if (_CredentialsAreAdministrative && engineType != EngineType.Azure)
                    {
                        // Non-administrative credentials skip this comparison and are judged by
                        // role membership on the database-scoped connection further down.
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);
                        if (missingPermissions.Any())
                        {
                            _Logger("Permissions missing. Aborting.");
                            return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, true, false, missingPermissions);
                        }
                    }

                    if (!isDatabasePresent)
                    {
                        return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                    }
                }

                if (_DatabaseName != null)
                {
                    _Logger("Checking database.");
                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString)
                    {
                        InitialCatalog = _DatabaseName
                    };
                    using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
                    {
                        (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                        if (testResult != DatabaseConnectionTestResult.Success)
                        {
                            return new DatabaseConnectionTestResultInfo(testResult, errorMessage, isSqlServerAuthenticationEnabled, null);
                        }

                        // Role membership is checked on the database-scoped connection because
                        // IS_ROLEMEMBER evaluates against the current database.
                        if (!_CredentialsAreAdministrative)
                        {
                            if (!await IsDataReaderAndWriterAsync(connection))
                            {
                                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InsufficientPermissions, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                            }
                        }

                        if (StringExtension.IsNotNullOrEmpty(_VersionPropertyName))
                        {
                            return new DatabaseConnectionTestResultInfo(await GetDatabaseVersionAsync(connection), isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
                        }
                    }
                }

                return new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure);
            }
            catch (SqlException ex)
            {
                return new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message);
            }
        }

        /// <summary>
        /// Returns the missing permission names only when at least one is missing; every other
        /// outcome, including a fully permitted account, arrives as a
        /// SqlServerConnectionTestFailedException carrying the DatabaseConnectionTestResultInfo
        /// that the check methods would have returned.
        /// </summary>
        public async Task<IReadOnlyCollection<string>> TestForMissingAdminPermissionsAsync()
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(_ConnectionString))
                {
                    (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                    if (testResult != DatabaseConnectionTestResult.Success)
                    {
                        // SqlException is sealed, so this exception is not one and passes through
                        // the catch below unchanged.
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(testResult, errorMessage));
                    }

                    EngineType engineType = await connection.GetEngineTypeAsync();
                    _Logger($@"Running on Azure: {(engineType == EngineType.Azure)}");

                    Version version = new Version(connection.ServerVersion);
                    _Logger($"Server version is {version}");

                    if (DatabaseVersionIsToLow(version, engineType, out DatabaseConnectionTestResultInfo infoInTooLowCase))
                    {
                        throw new SqlServerConnectionTestFailedException(infoInTooLowCase);
                    }

                    if (!await IsDatabaseMachineNameOkAsync(connection))
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.InvalidMachineNameProperty));
                    }

                    bool isSqlServerAuthenticationEnabled = await IsSqlServerAuthenticationEnabledAsync(engineType, connection);
                    _Logger($"SQL authentication is enabled: {isSqlServerAuthenticationEnabled}");

                    bool isDatabasePresent = await IsDatabasePresentAsync(connection);

                    // Azure uses excusively SQL Auth and we can't detect any permission issue on a container basis, so
                    // only check without Azure. Azure requires the setup to be done from outside of Azure. This means we
                    // need to check this for non AZURE connections.
                    if (_CredentialsAreAdministrative && engineType != EngineType.Azure)
                    {
                        // When _CredentialsAreAdministrative is false nothing is compared, so the
                        // method ends in one of the throws below.
                        IReadOnlyCollection<string> missingPermissions = await GetMissingAdministrativePermissionsAsync(connection, _DatabaseName, isDatabasePresent);
                        if (missingPermissions.Any())
                        {
                            _Logger($"The following permissions are missing: {missingPermissions.Join(", ")}");
                            return missingPermissions;
                        }
                    }

                    if (!isDatabasePresent)
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SuccessButDatabaseDoesNotExist, null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure));
                    }

                    // All checks passed and nothing is missing, yet the success info is still
                    // delivered by exception.
                    throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(null, isSqlServerAuthenticationEnabled, engineType == EngineType.Azure));
                }
            }
            catch (SqlException ex)
            {
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message));
            }
        }

        /// <summary>
        /// Get missing permissions required for administrative rights.
        /// </summary>
        /// <param name="connection">The connection to the server to check.</param>
        /// <param name="databaseName">The optional database to check. If this parameter is NULL server permissions will be checked.</param>
        /// <param name="databaseExists">True if the database exists, otherwise false.</param>
        private async Task<IReadOnlyCollection<string>> GetMissingAdministrativePermissionsAsync(SqlConnection connection, string databaseName, bool databaseExists)
        {
            // Example: an existing database with permissions {CONNECT, SELECT} yields {CONTROL};
            // with no database, or a missing one, server permissions {CONNECT SQL, CREATE ANY
            // DATABASE} yield {ALTER ANY LOGIN}. An empty set means nothing is missing.
            _Logger("Checking permission required permissions.");
            if (databaseName != null && databaseExists)
            {
                // ChangeDatabase switches the caller's connection to the target database for the
                // rest of its lifetime, so fn_my_permissions evaluates permissions inside it.
                connection.ChangeDatabase(databaseName);

                HashSet<string> permissions = await GetPermissionsAsync(connection, databaseName, "DATABASE");
                HashSet<string> missingPermissions = new HashSet<string>(new[] { "CONTROL" });
                _Logger($"Got these database permissions for {databaseName}: {permissions.Join(", ")}");
                // ExceptWith removes every granted name from the required set, leaving only the
                // missing ones.
                missingPermissions.ExceptWith(permissions);
                _Logger($"Missing permissions on {databaseName}: {missingPermissions.Join(", ")}");
                return missingPermissions;
            }

            {
                // A missing database is judged at server level, since creating it needs CREATE ANY
                // DATABASE.
                HashSet<string> permissions = await GetPermissionsAsync(connection, null, "SERVER");
                _Logger($"Got these database permissions for the server: {permissions.Join(", ")}");
                HashSet<string> missingPermissions = new HashSet<string>(new[] { "CREATE ANY DATABASE", "ALTER ANY LOGIN" });
                missingPermissions.ExceptWith(permissions);
                _Logger($"Missing permissions on the server: {missingPermissions.Join(", ")}");
                return missingPermissions;
            }
        }

        /// <summary>
        /// Returns the caller's effective permission names on the given securable; the HashSet
        /// drops duplicate names.
        /// </summary>
        private static async Task<HashSet<string>> GetPermissionsAsync(SqlConnection connection, string entity, string @class)
        {
            using (SqlCommand command = new SqlCommand("SELECT permission_name FROM fn_my_permissions(@entity, @class)", connection))
            {
                // A null entity is sent as DBNull.Value so the server receives SQL NULL, as
                // fn_my_permissions expects for the SERVER class; a parameter whose Value is plain
                // null counts as not supplied.
                command.Parameters.AddWithValue("@entity", entity ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@class", @class);
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    HashSet<string> permissions = new HashSet<string>();
                    while (await reader.ReadAsync())
                    {
                        permissions.Add(reader.GetString(0));
                    }
                    return permissions;
                }
            }
        }

        /// <summary>
        /// Check for the reader and writer permission which are sufficient for normal access.
        /// </summary>
        private async Task<bool> IsDataReaderAndWriterAsync(SqlConnection connection)
        {
            _Logger("Checking permissions for non-admin account.");
            // IS_ROLEMEMBER returns 1 for a member and 0 otherwise, and both columns must be
            // nonzero; e.g. membership in db_datareader alone gives 1, 0 and fails.
            using (SqlCommand command = new SqlCommand("SELECT IS_ROLEMEMBER('db_datareader'), IS_ROLEMEMBER('db_datawriter')", connection))
            {
                using (SqlDataReader result = await command.ExecuteReaderAsync())
                {
                    await result.ReadAsync();
                    if (result.GetInt32(0) == 0 /* not member */ || result.GetInt32(1) == 0 /* not member */)
                    {
                        _Logger("Permissions not sufficient..");
                        return false;
                    }
                    _Logger("Permissions are sufficient.");
                    return true;
                }
            }
        }

        /// <summary>
        /// In versions earlier than 2016 Always Encrypted was not possible this means there must be a minimal version
        /// required to work with this functionality.
        /// </summary>
        private bool DatabaseVersionIsToLow(Version version, EngineType engineType, out DatabaseConnectionTestResultInfo result)
        {
            Version minimumRequiredVersion;

            // Engine type picks the minimum; e.g. Express at 15.0.2000 is below 16.0 and fails,
            // while another engine type at 13.0.4000 fails and at 13.0.4001 passes, because
            // Version compares major, minor and build in that order.
            switch (engineType)
            {
                case EngineType.Express:
                    minimumRequiredVersion = SqlServer2022;
                    break;

                case EngineType.Azure:
                    minimumRequiredVersion = SqlServerAzure;
                    break;

                default:
                    minimumRequiredVersion = SqlServer2016;
                    break;
            }

            // A four-part server version such as 13.0.4001.0 compares greater than the three-part
            // minimum 13.0.4001, because an unset revision counts as −1.
            if (version < minimumRequiredVersion)
            {
                _Logger("SQL Server version too low.");
                result = new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlServerVersionToLow, null, null, engineType == EngineType.Azure);
                return true;
            }

            // The out parameter has to be assigned on every path; null here means there is no
            // failure info.
            result = null;
            return false;
        }

        /// <summary>
        /// Check whether a user exists in the master database.
        /// </summary>
        public async Task<bool> DoesSqlUserExistsAsync(string username)
        {
            if (string.IsNullOrEmpty(username))
                throw new ArgumentException(@"Value cannot be null or empty.", nameof(username));

            try
            {
                // The builder round-trip yields the same connection string, so this connects to
                // the login's default database, not _DatabaseName; the query names master
                // explicitly to be independent of that.
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);
                using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
                {
                    (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                    if (testResult != DatabaseConnectionTestResult.Success)
                    {
                        throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(testResult, errorMessage));
                    }

                    using (SqlCommand command = new SqlCommand("select count(*) from master.dbo.syslogins where name = @User", connection))
                    {
                        command.Parameters.AddWithValue("@User", username);

                        // syslogins lists server logins; the result is true only when exactly one
                        // row matches, so a count of zero gives false.
                        return (int)await command.ExecuteScalarAsync() == 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message));
            }
        }

        public async Task<bool> IsCredentialValidAsync()
        {
            try
            {
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);
                using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
                {
                    (DatabaseConnectionTestResult testResult, string errorMessage) = await OpenDatabaseAsync(connection);
                    // Only Success and LoginFailed answer the question; ConnectionFailed and
                    // SqlError mean the credentials could not be judged, so they are thrown with
                    // their result info.
                    switch (testResult)
                    {
                        case DatabaseConnectionTestResult.Success:
                            return true;

                        case DatabaseConnectionTestResult.LoginFailed:
                            return false;
                    }

                    throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(testResult, errorMessage));
                }
            }
            catch (SqlException ex)
            {
                throw new SqlServerConnectionTestFailedException(new DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult.SqlError, ex.Message));
            }
        }

        public async Task<IReadOnlyList<ExcessivePermission>> GetExcessivePermissionsForSqlUserAsync(string username, IEnumerable<string> databaseNames)
        {
            List<ExcessivePermission> result = new List<ExcessivePermission>();

            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(_ConnectionString);
            using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
            {
                // Unlike the other methods, the open does not go through OpenDatabaseAsync and
                // nothing is caught, so connection and query failures surface as SqlException to
                // the caller.
                await connection.OpenAsync();

                using (SqlCommand serverRolesQuery = connection.CreateCommand())
                {
                    serverRolesQuery.CommandText = @"SELECT COUNT(*) FROM master.sys.server_role_members rm INNER JOIN master.sys.server_principals r ON r.principal_id = rm.role_principal_id AND r.type = 'R' INNER JOIN master.sys.server_principals m ON m.principal_id = rm.member_principal_id WHERE m.name = @username";
                    serverRolesQuery.Parameters.AddWithValue("@username", username);

                    // Counts the principal's memberships in server roles; any nonzero count adds
                    // ServerRoles once.
                    if ((int)await serverRolesQuery.ExecuteScalarAsync() != 0)
                    {
                        result.Add(ExcessivePermission.ServerRoles);
                    }

                    // Names that do not exist on the server are skipped; each present database
                    // adds at most one ForDatabase entry, and the connection stays switched to the
                    // last database visited.
                    foreach (string databaseName in databaseNames)
                    {
                        if (await IsDatabasePresentAsync(databaseName, connection))
                        {
                            connection.ChangeDatabase(databaseName);
                            using (SqlCommand databaseRolesQuery = connection.CreateCommand())
                            {
                                // Memberships in db_datareader and db_datawriter are allowed; any
                                // other role, e.g. db_owner, counts as excessive for that
                                // database.
                                databaseRolesQuery.CommandText = @"select COUNT(*) from [sys].[database_role_members] drm inner join [sys].[database_principals] rp on rp.principal_id = drm.role_principal_id inner join [sys].[database_principals] dp on dp.principal_id = drm.member_principal_id where dp.name = @username and rp.name not in ('db_datareader', 'db_datawriter')";
                                databaseRolesQuery.Parameters.AddWithValue("@username", username);

                                if ((int)await databaseRolesQuery.ExecuteScalarAsync() != 0)
                                {
                                    result.Add(ExcessivePermission.ForDatabase(databaseName));
                                }
                            }
                        }
                    }

                    return result;
                }
            }
        }

        private async Task<Version> GetDatabaseVersionAsync(SqlConnection connection)
        {
            _Logger("Determining version property.");
            // With every level argument null, fn_listextendedproperty lists properties of the
            // current database itself, so this has to run on the database-scoped connection.
            using (SqlCommand command = new SqlCommand("SELECT value FROM sys.fn_listextendedproperty (@Name, null, null, null, null, null, default)", connection))
            {
                command.Parameters.AddWithValue("@Name", _VersionPropertyName);
                // ExecuteScalar returns null when no row matches, meaning the property is not
                // defined on the database.
                string version = (string)await command.ExecuteScalarAsync();

                if (version == null)
                {
                    // A missing property gives version 0.0 rather than null.
                    return new Version();
                }

                // The Version constructor throws on text that is not in
                // major.minor[.build[.revision]] form; that exception is not a SqlException and
                // propagates out of the calling check.
                Version result = new Version(version);
                _Logger($"Version is {result}.");
                return result;
            }
        }

        /// <summary>
        /// Check whether the Auth-Type on the current SQL server is Mixed-Mode or SQL Server Authentication
        /// </summary>
        /// <param name="engineType">The engine type of the connected server.</param>
        /// <param name="connection">The current connected SQL connection.</param>
        /// <returns>True if SQL Auth is enabled, otherwise false.</returns>
        private async Task<bool> IsSqlServerAuthenticationEnabledAsync(EngineType engineType, SqlConnection connection)
        {
            // Azure returns true without a query; the registry read below runs only for other
            // engine types.
            if (engineType == EngineType.Azure)
            {
                return true;
            }

            _Logger("Checking SQL Server login.");
            const string commandText = "EXEC xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\\Microsoft\\MSSQLServer\\MSSQLServer', N'LoginMode'";
            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    if (!await reader.ReadAsync())
                    {
                        return false;
                    }

                    // xp_instance_regread returns one row with Value and Data columns, and column
                    // 1 holds LoginMode, where 2 means mixed mode as the summary describes; no row
                    // is treated as disabled.
                    return reader.GetInt32(1) == 2;
                }
            }
        }

        /// <summary>
        /// Check if the database exists.
        /// </summary>
        /// <param name="connection">The current connection to test.</param>
        /// <returns>True if the database exists on the current connection, otherwise false.</returns>
        private Task<bool> IsDatabasePresentAsync(SqlConnection connection)
        {
            return IsDatabasePresentAsync(_DatabaseName, connection);
        }

        /// <summary>
        /// Check if the database exists.
        /// </summary>
        /// <param name="connection">The current connection to test.</param>
        /// <param name="databaseName">The database to check.</param>
        /// <returns>True if the database exists on the current connection, otherwise false.</returns>
        private async Task<bool> IsDatabasePresentAsync(string databaseName, SqlConnection connection)
        {
            // A null name counts as present, so callers without a configured database continue
            // with server-level checks.
            if (databaseName == null)
            {
                return true;
            }

            _Logger($"Checking whether database {databaseName} exists.");
            using (SqlCommand command = new SqlCommand("SELECT COUNT(name) FROM dbo.sysdatabases WHERE name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", databaseName);

                // dbo.sysdatabases lists the databases on the server; a count of 0 means the name
                // is absent.
                if ((int)await command.ExecuteScalarAsync() == 0)
                {
                    _Logger("Database does not exist.");
                    return false;
                }
            }

            _Logger("Database is present.");
            return true;
        }

        private async Task<bool> IsDatabaseMachineNameOkAsync(SqlConnection connection)
        {
            // COALESCE falls back from machinename to ComputerNamePhysicalNetBIOS to SERVERNAME;
            // the name is reported invalid only when all three are NULL or no row comes back.
            const string commandText = "SELECT COALESCE(ServerProperty('machinename'), COALESCE(ServerProperty('ComputerNamePhysicalNetBIOS'), ServerProperty('SERVERNAME')))";

            using (SqlCommand command = new SqlCommand(commandText, connection))
            {
                using (SqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    if (!reader.Read() || reader.IsDBNull(0))
                    {
                        _Logger("Machine name is invalid.");
                        return false;
                    }

                    _Logger("Machine name is okay.");
                    return true;
                }
            }
        }
    }
}
