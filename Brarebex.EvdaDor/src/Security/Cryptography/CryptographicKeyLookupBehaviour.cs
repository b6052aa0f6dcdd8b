/*
 * How far a key lookup searches: scoped key servers only, or all applicable ones.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum CryptographicKeyLookupBehaviour
    {
        None,
        SearchOnApplicableScopedKeyServers,
        SearchOnAllApplicableKeyServers
    }
}
