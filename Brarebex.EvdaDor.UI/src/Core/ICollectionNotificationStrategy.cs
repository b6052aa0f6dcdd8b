using System.Collections;

namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// Picks the value that a <see cref="CollectionNotifier"/> shows for an observed collection.
    /// </summary>
    public interface ICollectionNotificationStrategy
    {
        object GetDisplayMember(IList source);
    }
}
