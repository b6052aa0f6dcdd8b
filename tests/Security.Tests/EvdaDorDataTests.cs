/*
 * Checks DatabaseInfoHelper against a SqlServer with one database, reading file sizes and the
 * edition over an open SqlConnection. It also checks how AutomaticUserImportReportModel renders
 * itself as text.
 */
using System;
using System.Collections.Generic;
using Brarebex.EvdaDor.Data;
using Microsoft.Data.SqlClient;
using SqlServerStandIn;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorDataTests
    {
        [Fact]
        public void DatabaseSizeAndEditionFromTheServersRows()
        {
            using var server = new SqlServer { ProductVersion = new Version("13.0.4001.0"), EditionId = 1804890536 };
            server.Logins.Add(new SqlLogin("admin", "secret"));
            server.Databases.Add(new SqlDatabase("EvdaDor") { Files = { new SqlDatabaseFile("EvdaDor", 0, 1280, 640), new SqlDatabaseFile("EvdaDor_log", 1, 128, 64) } });
            using var connection = new SqlConnection($"Data Source={server.DataSource};Initial Catalog=EvdaDor;User ID=admin;Password=secret;TrustServerCertificate=True");
            connection.Open();
            var info = new DatabaseInfo();

            DatabaseInfoHelper.GetDatabaseSize(connection, info);

            // Sizes are counted in 8 KB pages: 1280 and 640 data pages give 10485760 and 5242880
            // bytes, and 128 and 64 log pages give 1048576 and 524288.
            Assert.Equal((10485760L, 5242880L, 1048576L, 524288L), (info.DataFileSize, info.DataSize, info.LogFileSize, info.LogSize));
            // The EditionId set above is reported as Enterprise, and the server's version is
            // returned unchanged.
            Assert.Equal((SqlServerEdition.Enterprise, new Version(13, 0, 4001, 0)), DatabaseInfoHelper.GetSqlServerEdition(connection));
        }

        [Fact]
        public void UserImportReportIsTheMessageOrTheAffectedUsers()
        {
            var users = new List<AffectedUser> { new AffectedUser("a", AutomaticUserImportIssue.Missing), new AffectedUser("b", AutomaticUserImportIssue.Duplicate) };
            AutomaticUserImportReportModel Report(List<AffectedUser> affected, string message) => new AutomaticUserImportReportModel(1, DateTime.Now, "Plan", affected, 0, 0, 0, 0, false, message);

            // Without a message, the affected users are listed as "name - Issue" lines joined by
            // \n. A message takes precedence, and with neither the result is empty.
            Assert.Equal("a - Missing\nb - Duplicate", Report(users, null).ToString());
            Assert.Equal("failed", Report(users, "failed").ToString());
            Assert.Equal("", Report(null, null).ToString());
        }
    }
}
