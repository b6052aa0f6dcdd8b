/*
 * Export either the public key only or the public and secret key.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum KeyExportOption
    {
        None,
        PublicKeyOnly,
        PublicAndSecretKey
    }
}
