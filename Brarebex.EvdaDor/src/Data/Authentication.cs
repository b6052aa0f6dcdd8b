using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Represents an authentication for a connection.
	/// </summary>
	[Serializable]
	public class Authentication
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Authentication"/> class.
		/// </summary>
		/// <param name="username">The name of the user. For user@domain style names, use the full name as the username and let the <see name="Authentication.Domain" /> be empty.</param>
		/// <param name="password">The password for the given <see name="Authentication.Username" />.</param>
		public Authentication(string username, string password)
		{
			// For user@domain names, the full name goes into Username, as the parameter text says.
			Username = username;
			Password = password;
		}

		/// <summary>
		/// Creates an empty authentication.
		/// </summary>
		public Authentication()
		{
		}

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>The username.</value>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password { get; set; }
	}
}
