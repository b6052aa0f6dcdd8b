namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How a send connector finds the next hop; None while it has no dispatcher.
    /// </summary>
    public enum RoutingMethod
    {
        None,
        Dns,
        Smarthost,
    }
}
