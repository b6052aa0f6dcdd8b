namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// The Office 365 cloud a tenant lives in.
    /// </summary>
    public enum Office365EndpointType
    {
        Worldwide,
        Germany,
    }
}
