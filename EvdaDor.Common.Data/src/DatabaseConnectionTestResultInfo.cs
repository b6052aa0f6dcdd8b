using System;
using System.Collections.Generic;

namespace EvdaDor.Common.Data
{
	/// <summary>
	/// Represents detailed results of a database connection test.
	/// </summary>
	public class DatabaseConnectionTestResultInfo
	{
		/// <summary>
		/// Creates a new instance of <see cref="DatabaseConnectionTestResultInfo"/> to indicate test failure.
		/// </summary>
		/// <param name="result">Description of the failure.</param>
		/// <param name="error">Exception message describing the encountered issue.</param>
		/// <param name="isSqlAuthenticationEnabled">Indicates whether SQL authentication is enabled on the Microsoft SQL server used.</param>
		/// <param name="isLocatedOnAzure">Indicates whether the queried server is located on Azure.</param>
		/// <param name="missingPermissions">Collection of missing server role or database role names if permission could not be checked.</param>
		public DatabaseConnectionTestResultInfo(DatabaseConnectionTestResult result, string error = null, bool? isSqlAuthenticationEnabled = null, bool? isLocatedOnAzure = null, IReadOnlyCollection<string> missingPermissions = null)
		{
			// A failed test has no version; a success is made only by the other constructor.
			DatabaseVersion = null;
			Result = result;
			Error = error;
			IsSqlAuthenticationEnabled = isSqlAuthenticationEnabled;
			IsLocatedOnAzure = isLocatedOnAzure;
			// An empty array instead of null lets callers enumerate MissingPermissions without a
			// check.
			MissingPermissions = missingPermissions ?? Array.Empty<string>();
		}

		/// <summary>
		/// Creates a new instance of <see cref="DatabaseConnectionTestResultInfo"/> to indicate test success.
		/// </summary>
		/// <param name="version">Version read from the Microsoft SQL server.</param>
		/// <param name="isSqlAuthenticationEnabled">Indicates whether SQL authentication is enabled on the Microsoft SQL server used.</param>
		/// <param name="isLocatedOnAzure">Indicates whether the queried server is located on Azure.</param>
		public DatabaseConnectionTestResultInfo(Version version, bool isSqlAuthenticationEnabled, bool isLocatedOnAzure)
		{
			DatabaseVersion = version;
			IsSqlAuthenticationEnabled = isSqlAuthenticationEnabled;
			IsLocatedOnAzure = isLocatedOnAzure;
			Result = DatabaseConnectionTestResult.Success;
			// A success never reports missing permissions and never carries an error.
			MissingPermissions = Array.Empty<string>();
		}

		/// <summary>
		/// Version read from the Microsoft SQL server.
		/// </summary>
		public Version DatabaseVersion { get; }

		/// <summary>
		/// Indicates whether SQL authentication is enabled on the Microsoft SQL server used.
		/// </summary>
		public bool? IsSqlAuthenticationEnabled { get; }

		/// <summary>
		/// Indicates whether the queried server is located on Azure.
		/// </summary>
		public bool? IsLocatedOnAzure { get; }

		/// <summary>
		/// Result of the database connection test.
		/// </summary>
		public DatabaseConnectionTestResult Result { get; }

		/// <summary>
		/// Holds an error in case the result was other the success.
		/// </summary>
		public string Error { get; }

		/// <summary>
		/// Collection of missing server role or database role names if permission could not be checked.
		/// </summary>
		public IReadOnlyCollection<string> MissingPermissions { get; }
	}
}
