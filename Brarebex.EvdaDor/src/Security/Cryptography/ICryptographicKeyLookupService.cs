/*
 * Looks up keys for an email address asynchronously. The behaviour value sets the search scope,
 * and the token can cancel the lookup.
 */
using System.Threading;
using System.Threading.Tasks;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    public interface ICryptographicKeyLookupService
    {
        Task<CryptographicKeyLookupResult> FindAsync(EmailAddress address, CryptographicKeyLookupBehaviour lookupBehaviour, CancellationToken cancellationToken);
    }
}
