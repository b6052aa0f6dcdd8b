namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// A connector bound to its scope.
    /// </summary>
    public class ScopedConnector<T>
    {
    }
}
