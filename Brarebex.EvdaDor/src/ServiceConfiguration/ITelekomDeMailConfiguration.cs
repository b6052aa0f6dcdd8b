using System.Collections.Generic;
using System.Threading.Tasks;
using Brarebex.EvdaDor.MailRouting;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Access to the Telekom De-Mail provider profiles.
    /// </summary>
    public interface ITelekomDeMailConfiguration
    {
        /// <summary>
        /// Returns the configured provider profiles.
        /// </summary>
        IEnumerable<IntranetRoleTelekomDeMailProviderConfigurationElement> GetProfiles();

        /// <summary>
        /// Adds or updates the provider profile with the given id.
        /// </summary>
        Task AddOrUpdateProfileAsync(string id, IntranetRoleTelekomDeMailProviderConfigurationElement provider);

        /// <summary>
        /// Removes the providers with the given ids.
        /// </summary>
        Task RemoveProvidersAsync(IEnumerable<string> ids);
    }
}
