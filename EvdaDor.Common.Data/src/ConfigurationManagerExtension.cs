using System;

using Microsoft.Data.SqlClient;

using Brarebex.Configuration;

namespace EvdaDor.Common.Data
{
    public static class ConfigurationManagerExtension
    {
        /// <summary>
        /// Returns the connection string with the specified name from the app-/web.config and also ensures
        /// connection settings expected by NS Proxy. This will force to trust the SQL Server certificate
        /// (as a server change can't be triggered persistantly yet and is a bit pointless compared to other attack vectors)
        /// and allow multiple active result sets for basically every usage of the connection string.
        /// </summary>
        /// <param name="name">The name of a connection string.</param>
        /// <returns>The connection string if it exists among the connection strings from conventional configuration file locations or
        /// otherwise an empty string.</returns>
        public static string GetConnectionString(this IConfigurationManager manager, string name)
        {
            // Empty names are rejected too, with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            var connectionString = manager.ConnectionStrings.ConnectionStrings[name];

            // A missing entry yields an empty string rather than an exception.
            if (connectionString is null)
            {
                return string.Empty;
            }

            // Both flags are forced to true whatever the stored string says, so an explicit false
            // in configuration is overridden.
            SqlConnectionStringBuilder builder = new(connectionString.ConnectionString)
            {
                TrustServerCertificate = true,
                MultipleActiveResultSets = true
            };

            return builder.ConnectionString;
        }

        /// <summary>
        /// Strips the two options GetConnectionString forces. Null or empty input comes back
        /// unchanged.
        /// </summary>
        public static string StripVolatileConnectionStringOptions(this string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            SqlConnectionStringBuilder builder = new(connectionString)
            {
            };
            // Remove returns false for an absent key, so strings without these options pass
            // through, though rebuilt by the builder.
            builder.Remove("TrustServerCertificate");
            builder.Remove("MultipleActiveResultSets");

            return builder.ConnectionString;
        }
    }
}
