/*
 * Reads storage and server facts through a caller-supplied database connection. One query sums
 * data and log file sizes into a DatabaseInfo, and another returns the product version and
 * edition. Each method creates and disposes its own command and reader.
 */
using System;
using System.Data;

namespace Brarebex.EvdaDor.Data
{
	public static class DatabaseInfoHelper
	{
		/// <summary>
		/// Size columns in sys.database_files count 8 KB pages, so this turns page counts into
		/// bytes: 128 pages become 1,048,576 bytes.
		/// </summary>
		private const int PageSize = 8192;

		/// <summary>
		/// Gets the database size.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="result">The result.</param>
		public static void GetDatabaseSize(IDbConnection connection, DatabaseInfo result)
		{
			// Totals are kept in pages and summed over every file of each type.
			long logFileSize = 0L;
			long logSize = 0L;
			long dataFileSize = 0L;
			long dataSize = 0L;

			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT Type, Size, FILEPROPERTY(name, 'SpaceUsed') AS SpaceUsed FROM sys.database_files";

				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Rows of any type other than Log or Rows add nothing.
						DatabaseFileType type = (DatabaseFileType)reader.GetByte(0);
						if (type == DatabaseFileType.Log)
						{
							logFileSize += reader.GetInt32(1);
							logSize += reader.GetInt32(2);
						}
						else if (type == DatabaseFileType.Rows)
						{
							dataFileSize += reader.GetInt32(1);
							dataSize += reader.GetInt32(2);
						}
					}
				}
			}

			// Written only after the query finishes, so if it throws, result keeps its earlier
			// values.
			result.LogFileSize = logFileSize * PageSize;
			result.LogSize = logSize * PageSize;

			result.DataFileSize = dataFileSize * PageSize;
			result.DataSize = dataSize * PageSize;
		}

		/// <summary>
		/// Gets the SQL server edition.
		/// </summary>
		/// <param name="connection">The connection.</param>
		public static (SqlServerEdition edition, Version version) GetSqlServerEdition(IDbConnection connection)
		{
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT SERVERPROPERTY('productversion'), SERVERPROPERTY ('editionid')";

				using (IDataReader reader = command.ExecuteReader())
				{
					// With no row, the result is Unknown with an empty Version.
					if (reader.Read() == false)
					{
						return (SqlServerEdition.Unknown, new Version());
					}

					string rawVersion = reader.GetString(0);

					SqlServerEdition edition = (SqlServerEdition)reader.GetInt32(1);
					// An edition id that is not a defined SqlServerEdition member is reported as
					// Enterprise.
					SqlServerEdition normalizedEdition = Enum<SqlServerEdition>.IsDefined(edition) == false ? SqlServerEdition.Enterprise : edition;

					// An unparsable version string still returns the edition, paired with an empty
					// Version.
					if (Version.TryParse(rawVersion, out Version version))
					{
						return (normalizedEdition, version);
					}

					return (normalizedEdition, new Version());
				}
			}
		}
	}
}
