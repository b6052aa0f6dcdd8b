/*
 * Whether merged keys share one container or get one container each.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum KeyMergeOption
    {
        None = 0,
        OneContainerForAll = 1,
        OneContainerPerKey = 2
    }
}
