/*
 * Checks domains against URL Safeguard lists per tenant. One domain gives its type, and a batch
 * gives domain and type pairs.
 */
using System.Collections.Generic;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.UrlSafeguard
{
    public interface IUrlSafeguardDomainsService
    {
        UrlSafeguardDomainType IsDomainListed(int tenantId, string domain);

        IEnumerable<(string domain, UrlSafeguardDomainType type)> GetListedDomains(int tenantId, IEnumerable<string> domains);
    }
}
