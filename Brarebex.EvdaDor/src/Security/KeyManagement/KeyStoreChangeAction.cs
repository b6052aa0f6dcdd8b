/*
 * Kinds of key store change: certificate promoted, key added or key removed.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum KeyStoreChangeAction
    {
        None,
        CertificatePromoted,
        KeyAdded,
        KeyRemoved
    }
}
