namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How the DoI receipt is delivered: by the MX of the recipient domain or over the DoI smarthost.
    /// </summary>
    public enum DoiConnectorResolverDeliveryMethod
    {
        Dns,
        Smarthost,
    }
}
