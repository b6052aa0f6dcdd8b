/*
 * Names where a content filter entry condition applies: inside archives, outside archives, or
 * everywhere.
 */
namespace Brarebex.EvdaDor.Replication.ContentFilter
{
    public enum ContentFilterEntryConditionScope
    {
        None,
        FilesInsideArchivesOnly,
        FilesOutsideArchivesOnly,
        Everywhere
    }
}
