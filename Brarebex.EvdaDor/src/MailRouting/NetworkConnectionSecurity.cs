namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// The transport security of a connector.
    /// </summary>
    public enum NetworkConnectionSecurity
    {
        None,
        OptionalStartTls
    }
}
