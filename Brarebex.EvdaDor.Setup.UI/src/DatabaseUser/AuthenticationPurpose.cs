/*
 * Separates credentials for administrative setup work from runtime credentials.
 */
namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public enum AuthenticationPurpose
    {
        None,
        AdministrativeAccess,
        RuntimeAccess
    }
}
