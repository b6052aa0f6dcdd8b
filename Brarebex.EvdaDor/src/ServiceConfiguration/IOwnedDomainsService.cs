using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Brarebex.Net;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Defines methods to manage owned DomainSettings
    /// </summary>
    public interface IOwnedDomainsService : IPlusAddressInfoService
    {
        /// <summary>
        /// Gets a list with the owned domains for all tenants. This method should only be called from the service!
        /// </summary>
        /// <returns></returns>
        IReadOnlyCollection<string> GetOwnedDomainsForAllTenants();

        /// <summary>
        /// Tries to get all configured owned domains for a tenant..
        /// </summary>
        /// <param name="tenantId">The id of the tenant to get the ownedDomains for.</param>
        /// <returns>ReadOnlyCollection of contained domains.</returns>
        IReadOnlyCollection<string> GetOwnedDomains(int tenantId);

        /// <summary>
        /// Tries to get all configured owned domains for a tenant..
        /// </summary>
        /// <param name="tenantId">The id of the tenant to get the ownedDomains for.</param>
        /// <returns>ReadOnlyCollection of contained domains.</returns>
        Task<IReadOnlyCollection<string>> GetOwnedDomainsAsync(int tenantId);

        /// <summary>
        /// Returns the definition of a domain for a given tenant
        /// </summary>
        /// <param name="tenantId">The id of the tenant to get the domain for.</param>
        /// <param name="id">The id of the desired domain.</param>
        /// <returns>The domain with the given id.</returns>
        /// <exception cref="ArgumentException">Thrown if the domain id is invalid.</exception>
        string GetOwnedDomain(int tenantId, int id);

        /// <summary>
        /// Initializes the DomainService
        /// </summary>
        void Initialize();

        /// <summary>
        /// Checks if the DomainSettings contains the passed MailAddress
        /// </summary>
        /// <param name="tenantId">The id of the tenant to check if it contains the domain.</param>
        /// <param name="mailAddress">MailAddress to check if its domains are contained</param>
        /// <returns>True if matched by domains else false.</returns>
        bool Contains(int tenantId, EmailAddress mailAddress);

        /// <summary>
        /// Checks if the DomainSettings contains the passed MailAddress
        /// </summary>
        /// <param name="tenantId">The id of the tenant to check if it contains the domain.</param>
        /// <param name="addressOrDomain">MailAddress or Domain to check if its contained.</param>
        /// <returns>True if contained else false.</returns>
        bool Contains(int tenantId, string addressOrDomain);

        /// <summary>
        /// Returns false if the tenant has no DKIM configuration for the domain.
        /// </summary>
        bool TryGetDkimConfiguration(int tenantId, string domain, out DkimKeyReference configuration);

        /// <summary>
        /// Null means the domain belongs to no tenant.
        /// </summary>
        int? GetTenantForDomain(string domain);

        /// <summary>
        /// The handler is awaited when owned domains change, for example to refresh caches.
        /// </summary>
        void SubscribeToDomainChanged(Func<Task> handler);
    }
}
