/*
 * Web portal content filter action, where Remove (1) is the only non-zero value.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum WebPortalContentFilterActionType
    {
        None = 0,
        Remove = 1,
    }
}
