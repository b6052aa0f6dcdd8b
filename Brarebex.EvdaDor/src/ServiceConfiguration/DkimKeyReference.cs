namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// The DKIM key a tenant signs the mails of a domain with.
    /// </summary>
    public class DkimKeyReference
    {
    }
}
