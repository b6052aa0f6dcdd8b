using System;

using EvdaDor.Common.Data;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Represents an authentication for a database connection.
	/// </summary>
	[Serializable]
	public sealed class DatabaseAuthentication : Authentication
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseAuthentication"/> class.
		/// </summary>
		/// <param name="authenticationType">The authentication mode the credentials are intended for.</param>
		/// <param name="username">The name of the user.</param>
		/// <param name="password">The password for the given <see name="Authentication.Username" />.</param>
		public DatabaseAuthentication(DatabaseAuthenticationType authenticationType, string username, string password)
			: base(username, password)
		{
			// The base constructor has already stored the username and password, so only the mode
			// is set here.
			AuthenticationType = authenticationType;
		}

		/// <summary>
		/// Creates an empty authentication.
		/// </summary>
		public DatabaseAuthentication()
		{
		}

		/// <summary>
		/// Gets or sets the authentication mode corresponding to this authentication information.
		/// </summary>
		/// <value>Authentication mode for this authentication.</value>
		public DatabaseAuthenticationType AuthenticationType { get; set; }
	}
}
