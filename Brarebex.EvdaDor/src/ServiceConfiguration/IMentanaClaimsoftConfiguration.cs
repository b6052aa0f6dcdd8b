using System.Collections.Generic;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Defines operations that are exposed as remote methods. These methods
    /// are used to configure the DMS service.
    /// </summary>
    public interface IMentanaClaimsoftConfiguration
    {
        /// <summary>
        /// Returns the current DMS connector configuration.
        /// </summary>
        MentanaClaimsoftConfigurationElement GetConfiguration();

        /// <summary>
        /// Replaces the stored configuration with the given element.
        /// </summary>
        Task UpdateConfigurationAsync(MentanaClaimsoftConfigurationElement configuration);

        IEnumerable<string> GetMailboxNames();
    }
}
