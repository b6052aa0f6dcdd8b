namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// Writes a message to the setup log, prefixed by the calling member.
    /// </summary>
    public interface ILogger
    {
        void Log(string message, string caller = null);
    }
}
