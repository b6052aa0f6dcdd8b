/*
 * Tells whether a content filter set is replicated fully or partially.
 */
namespace Brarebex.EvdaDor.Replication.ContentFilter
{
    public enum ContentFilterSetReplicationType
    {
        None,
        Full,
        Partial
    }
}
