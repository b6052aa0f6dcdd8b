namespace Brarebex.EvdaDor.UI.Core
{
    /// <summary>
    /// What <see cref="CollectionNotificationManager.RegisterCollectionNotification"/> shows of a collection.
    /// </summary>
    public enum CollectionBehaviour
    {
        LastValue,
        Count
    }
}
