using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.TextMessaging
{
    /// <summary>
    /// Sends text notifications through configured messaging profiles.
    /// </summary>
    public interface ITextMessagingService
    {
        /// <summary>
        /// Returns one result per recipient instead of throwing, so partial failures can be
        /// inspected.
        /// </summary>
        Task<IEnumerable<NotificationResult>> SendNotificationAsync(string text, IEnumerable<string> recipientId, string profileName, CancellationToken cancellationToken);

        /// <summary>
        /// Find the maximum length for a text notification by the profile name. The maximum length depends on the messaging provider.
        /// </summary>
        /// <param name="profileName"></param>
        /// <returns></returns>
        int? GetMaximumNotificationLength(string profileName);

        /// <summary>
        /// Reloads all textassistants from database.
        /// </summary>
        void Initialize();
    }
}
