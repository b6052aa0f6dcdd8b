namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Whether a warning or a problem is known for a connector.
    /// </summary>
    public enum ConnectorIssues
    {
        None,
        Warning,
        Problem,
    }
}
