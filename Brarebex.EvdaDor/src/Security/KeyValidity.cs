/*
 * Key validity states from not yet valid to expired, plus All.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum KeyValidity
    {
        None,

        NotYetValid,
        Valid,
        ExpiresWithinOneWeek,
        ExpiresWithinOneMonth,
        Expired,
        All
    }
}
