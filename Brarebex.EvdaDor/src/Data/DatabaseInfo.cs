using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Represents a database connection
	/// </summary>
	[Serializable]
	public class DatabaseInfo
	{
		/// <summary>
		/// Gets or sets the connection to the database.
		/// </summary>
		public DatabaseConnection Connection { get; set; }

		/// <summary>
		/// Gets or sets the size of the database (data file) in bytes.
		/// </summary>
		public long DataFileSize { get; set; }

		/// <summary>
		/// Gets or sets the size of the database (data) in bytes.
		/// </summary>
		public long DataSize { get; set; }

		/// <summary>
		/// Gets or sets the size of the database log (file) in bytes.
		/// </summary>
		public long LogFileSize { get; set; }

		/// <summary>
		/// Gets or sets the size of the database (log) in bytes.
		/// </summary>
		public long LogSize { get; set; }

		/// <summary>
		/// Gets or sets the edition of the connected SQL server.
		/// </summary>
		public SqlServerEdition Edition { get; set; }

		/// <summary>
		/// Gets or sets the accessException which occurs while accessing the database.
		/// </summary>
		public ExceptionDescription AccessException { get; set; }

		/// <summary>
		/// Gets or sets the SQL server version.
		/// </summary>
		public Version Version { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseInfo"/> class.
		/// </summary>
		public DatabaseInfo()
		{
			// Connection starts as an empty object, so callers can set its fields without creating
			// it first.
			Connection = new DatabaseConnection();
		}
	}
}
