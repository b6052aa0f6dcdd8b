using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Detailed result of the database test performed by EvdaDor Operated Database.
	/// </summary>
	[Serializable]
	public sealed class DatabaseTestResult
	{
		/// <summary>
		/// The state of the database from the test.
		/// </summary>
		public DatabaseState State { get; private set; }

		/// <summary>
		/// Indicates whether SQL authentication is enabled. Null if the database state is <see cref="DatabaseState.ConnectionError"/>.
		/// </summary>
		public bool? IsSqlAuthenticationEnabled { get; private set; }

		/// <summary>
		/// Indicates whether the queried server is located on Azure. Null if the database state is <see cref="DatabaseState.ConnectionError"/>.
		/// </summary>
		public bool? IsServerLocatedOnAzure { get; private set; }

		/// <summary>
		/// Initializes a new instance of <see cref="DatabaseTestResult"/>.
		/// </summary>
		public DatabaseTestResult(DatabaseState state, bool? isSqlAuthenticationEnabled, bool? isServerLocatedOnAzure)
		{
			// The two flags are stored as given; the null rule for ConnectionError in the property
			// text is not enforced here.
			State = state;
			IsSqlAuthenticationEnabled = isSqlAuthenticationEnabled;
			IsServerLocatedOnAzure = isServerLocatedOnAzure;
		}
	}
}
