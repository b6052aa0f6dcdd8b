namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    /// <summary>
    /// Represents a credential (username/password) or integrated Windows authentication.
    /// </summary>
    public class Credential
    {
        /// <summary>
        /// Represents integrated Windows authentication.
        /// </summary>
        public static readonly Credential IntegratedAuthentication = new Credential(null, null);

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string Username { get; }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public string Password { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Credential"/> class.
        /// </summary>
        /// <param name="username">The username or <c>null</c> to create an instance of <see cref="Credential"/> which represents integrated Windows authentication.</param>
        /// <param name="password">The password</param>
        public Credential(string username, string password)
        {
            // A null username marks integrated Windows authentication; the password then has no
            // meaning.
            Username = username;
            Password = password;
        }
    }
}
