/*
 * Administrator roles that ClaimsMapper turns into claims; no member has the value 2.
 */
namespace Brarebex.EvdaDor.Security.Claims
{
    public enum Role
    {
        None = 0,
        GlobalAdministrator = 1,
        ConfigurationAdministrator = 3,
        IdentityAdministrator = 4,
        MonitoringAdministrator = 5,
        DisclaimerAdministrator = 6
    }
}
