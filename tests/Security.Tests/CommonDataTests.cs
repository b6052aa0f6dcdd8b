/*
 * Exercises the connection-string helpers and DatabaseConnectionTester against a SqlServer built
 * by StandIn, or against a port with nothing listening. StandIn seeds one sysadmin login and one
 * large database, and the tester is pointed at server.DataSource. Results are read either as a
 * DatabaseConnectionTestResult from CheckAdminCredentialAsync or as a bool or exception from
 * IsCredentialValidAsync.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EvdaDor.Common.Data;
using Security.Tests.Helpers;
using SqlServerStandIn;
using Xunit;

namespace Security.Tests
{
    public class CommonDataTests
    {
        /// <summary>A stand-in server with the sysadmin login "admin" and the database "EvdaDor" (47.3 GB used).</summary>
        private static SqlServer StandIn(string version = "16.0.1000", int engineEdition = 3, string machineName = "sql01")
        {
            var server = new SqlServer { ProductVersion = new Version(version), EngineEdition = engineEdition, MachineName = machineName };
            server.Logins.Add(new SqlLogin("admin", "secret") { ServerRoles = { "sysadmin" }, Permissions = { "CREATE ANY DATABASE", "ALTER ANY LOGIN" } });
            // The data file's 6200000 pages of 8 KB come to 50,790,400,000 bytes, the 47.3 GB in
            // the summary. This size is what the engine-edition-4 row rejects as DatabaseToLarge.
            server.Databases.Add(new SqlDatabase("EvdaDor")
            {
                Files = { new SqlDatabaseFile("EvdaDor", 0, 6200000, 6200000), new SqlDatabaseFile("EvdaDor_log", 1, 128, 64) },
                Users = { new SqlDatabaseUser("admin") { Roles = { "db_owner" }, Permissions = { "CONTROL" } } }
            });
            return server;
        }

        [Fact]
        public void ConnectionStringsForceTrustAndMarsAndStripThem()
        {
            // A unique temp file keeps test runs apart, and the finally block removes it even when
            // an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(file, "<configuration><connectionStrings><add name=\"Gateway\" connectionString=\"Data Source=db;Initial Catalog=x\" /></connectionStrings></configuration>");
            try
            {
                var manager = new FileConfigurationManager(file);
                // GetConnectionString is expected to add TrustServerCertificate and
                // MultipleActiveResultSets to the stored string. An unknown name yields an empty
                // string.
                var builder = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(manager.GetConnectionString("Gateway"));
                Assert.True(builder.TrustServerCertificate && builder.MultipleActiveResultSets);
                Assert.Equal("", manager.GetConnectionString("Missing"));
                // StripVolatileConnectionStringOptions removes the two added options again,
                // leaving the text as written in the file.
                Assert.Equal("Data Source=db;Initial Catalog=x", builder.ConnectionString.StripVolatileConnectionStringOptions());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task NoServerListeningIsAConnectionFailure()
        {
            // Port 0 lets the OS pick a free port. Stopping the listener at once leaves nothing
            // accepting there, so the connection attempt fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string server = "127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var tester = new DatabaseConnectionTester(server, "admin", "secret", true);

            Assert.Equal(DatabaseConnectionTestResult.ConnectionFailed, (await tester.CheckAdminCredentialAsync()).Result);
            // IsCredentialValidAsync reports the same failure by throwing, with the result carried
            // on the exception.
            var error = await Assert.ThrowsAsync<SqlServerConnectionTestFailedException>(tester.IsCredentialValidAsync);
            Assert.Equal(DatabaseConnectionTestResult.ConnectionFailed, error.TestResult.Result);
        }

        /// <summary>
        /// Versions 16.0 and 13.0.4001 pass and 12.0.6024 is too old. Engine edition 4 fails on
        /// database size even with a newer version. A null MachineName and a wrong password each
        /// give their own result.
        /// </summary>
        [Theory]
        [InlineData("16.0.1000", 3, "sql01", "secret", DatabaseConnectionTestResult.Success)]
        [InlineData("13.0.4001", 3, "sql01", "secret", DatabaseConnectionTestResult.Success)]
        [InlineData("12.0.6024", 3, "sql01", "secret", DatabaseConnectionTestResult.SqlServerVersionToLow)]
        [InlineData("17.0.1000", 4, "sql01", "secret", DatabaseConnectionTestResult.DatabaseToLarge)]
        [InlineData("16.0.1000", 3, null, "secret", DatabaseConnectionTestResult.InvalidMachineNameProperty)]
        [InlineData("16.0.1000", 3, "sql01", "wrong", DatabaseConnectionTestResult.LoginFailed)]
        public async Task CheckAdminCredentialGivesTheServersResult(string version, int engineEdition, string machineName, string password, DatabaseConnectionTestResult expected)
        {
            using var server = StandIn(version, engineEdition, machineName);
            var tester = new DatabaseConnectionTester(server.DataSource, "admin", password, true, "EvdaDor");

            Assert.Equal(expected, (await tester.CheckAdminCredentialAsync()).Result);
        }

        [Fact]
        public async Task IsCredentialValidTellsRightFromWrongPassword()
        {
            using var server = StandIn();

            Assert.True(await new DatabaseConnectionTester(server.DataSource, "admin", "secret", false).IsCredentialValidAsync());
            Assert.False(await new DatabaseConnectionTester(server.DataSource, "admin", "wrong", false).IsCredentialValidAsync());
        }

        [Fact]
        public async Task SysadminAndDbOwnerLoginExistsWithBothRolesExcessive()
        {
            using var server = StandIn();
            var tester = new DatabaseConnectionTester(server.DataSource, "admin", "secret", true);

            Assert.True(await tester.DoesSqlUserExistsAsync("admin"));
            Assert.False(await tester.DoesSqlUserExistsAsync("nobody"));
            // The sysadmin role yields the shared ExcessivePermission.ServerRoles instance,
            // checked by reference, and db_owner on EvdaDor yields a DatabaseRole entry. The
            // database "Missing" does not exist and adds nothing.
            Assert.Collection(await tester.GetExcessivePermissionsForSqlUserAsync("admin", new[] { "EvdaDor", "Missing" }),
                p => Assert.Same(ExcessivePermission.ServerRoles, p),
                p => Assert.Equal((ExcessivePermissionType.DatabaseRole, "EvdaDor"), (p.Type, p.DatabaseName)));
            Assert.Throws<ArgumentException>(() => ExcessivePermission.ForDatabase(""));
        }
    }
}
