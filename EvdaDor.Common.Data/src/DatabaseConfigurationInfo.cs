/*
 * Pairs a database connection with separate administrative credentials.
 */
namespace EvdaDor.Common.Data
{
    public class DatabaseConfigurationInfo
    {
        public DatabaseConnection DatabaseInfo { get; set; }

        public DatabaseAuthentication AdministrativeAuthentication { get; set; }
    }
}
