/*
 * File replication action: AddOrUpdate (1) or Remove (2), with None at zero.
 */
namespace Brarebex.EvdaDor.Text
{
    public enum FileReplicationAction
    {
        None = 0,
        AddOrUpdate = 1,
        Remove = 2
    }
}
