using System.Windows.Data;

namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// With the help of this class it is possible to register clicked event
    /// which wants to inform about collection event. Collection events are records which have been
    /// added, moved, replaced or deleted.
    /// </summary>
    public class CollectionNotificationManager
    {
        /// <summary>
        /// Creates a new instance of a class which implements the necessary interface.
        /// </summary>
        /// <param name="collectionBehaviour">The intended collection behavior.</param>
        /// <returns>An instance of the specified notifying object.</returns>
        public static IValueConverter RegisterCollectionNotification(CollectionBehaviour collectionBehaviour)
        {
            // The converter is chosen by behaviour. An unlisted value returns null, so the caller
            // gets no converter.
            switch (collectionBehaviour)
            {
                case CollectionBehaviour.LastValue:
                    // Each call builds a new notifier with its own strategy, so no instance is
                    // shared between bindings.
                    return new CollectionNotifier(new CollectionLastValueNotificationStrategy());
                case CollectionBehaviour.Count:
                    return new CollectionNotifier(new CollectionCountNotificationStrategy());
                default:
                    return null;
            }
        }
    }
}
