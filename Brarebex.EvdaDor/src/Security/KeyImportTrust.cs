/*
 * Trust level given to an imported key: trusted or untrusted.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum KeyImportTrust
    {
        None,
        Trusted,
        Untrusted
    }
}
