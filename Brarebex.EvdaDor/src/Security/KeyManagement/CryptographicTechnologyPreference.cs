/*
 * Technology preference: automatic, disabled, or fixed to SMime or Pgp.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum CryptographicTechnologyPreference
    {
        None,
        Auto,
        Disabled,
        SMime,
        Pgp
    }
}
