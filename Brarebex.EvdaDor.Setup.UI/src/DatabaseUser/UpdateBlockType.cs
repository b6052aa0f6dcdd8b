/*
 * Reasons a database can block an update; None means nothing blocks it.
 */
namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public enum UpdateBlockType
    {
        None,
        DatabaseConnectionFailed,
        SqlVersionTooLow,
        AdminCredentialsRequired,
        SqlExpressDatabaseTooBig
    }
}
