/*
 * RSA signature padding: Pkcs15 or Pss, with None unset.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum RsaSignaturePadding
    {
        None,
        Pkcs15,
        Pss
    }
}
