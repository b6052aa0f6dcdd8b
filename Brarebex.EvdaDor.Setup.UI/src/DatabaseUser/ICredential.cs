namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    /// <summary>
    /// User name and password pair, readable without the concrete credential type.
    /// </summary>
    public interface ICredential
    {
        /// <summary>
        /// The account name used.
        /// </summary>
        string Username { get; }

        /// <summary>
        /// The password of the user.
        /// </summary>
        string Password { get; }
    }
}
