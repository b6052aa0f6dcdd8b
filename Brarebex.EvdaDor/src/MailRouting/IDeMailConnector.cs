using System.Collections.Generic;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// A connector that receives De-Mails for some domains.
    /// </summary>
    public interface IDeMailConnector
    {
        IEnumerable<string> UsedDeMailDomains { get; }
    }
}
