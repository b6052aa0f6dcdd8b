using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// A record that authenticates the sender of a mail for some domains.
    /// </summary>
    public interface ISenderAuthentication
    {
        IEnumerable<string> AuthenticatedDomains { get; }
    }
}
