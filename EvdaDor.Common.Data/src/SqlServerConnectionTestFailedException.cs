using System;

namespace EvdaDor.Common.Data
{
	/// <summary>
	/// Is thrown when a method requiring a working database connection was called with an invalid connection.
	/// </summary>
	public class SqlServerConnectionTestFailedException : Exception
	{
		/// <summary>
		/// Gets the failed <see cref="DatabaseConnectionTestResultInfo" />.
		/// </summary>
		public DatabaseConnectionTestResultInfo TestResult { get; }

		/// <summary>
		/// Creates a new instance of <see cref="SqlServerConnectionTestFailedException" />.
		/// </summary>
		/// <param name="testResult">The failed database connection test result.</param>
		public SqlServerConnectionTestFailedException(DatabaseConnectionTestResultInfo testResult)
			: base($"Failed to test the database connection. Error: {testResult?.Result}")
		{
			// The base message uses testResult?.Result so a null argument reaches this
			// ArgumentNullException instead of a NullReferenceException.
			TestResult = testResult ?? throw new ArgumentNullException(nameof(testResult));
		}
	}
}
