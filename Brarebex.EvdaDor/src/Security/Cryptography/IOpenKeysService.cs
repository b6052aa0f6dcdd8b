using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Definition of the service that interacts with OpenKeys for certificate management.
    /// </summary>
    public interface IOpenKeysService
    {
        /// <summary>
        /// Gets the certificates associated with the specified <paramref name="address"/>.
        /// </summary>
        /// <param name="address">
        /// The address to get the certificates for.
        /// </param>
        /// <param name="cancellationToken">
        /// A token used for cancelling the operation.
        /// </param>
        /// <returns>
        /// A task representing the asynchronous operation.
        /// </returns>
        Task<IEnumerable<X509Certificate2>> GetCertificatesAsync(EmailAddress address, CancellationToken cancellationToken);

        /// <summary>
        /// Publishes the given <paramref name="certificates"/>.
        /// </summary>
        /// <param name="certificates">
        /// The certificate to publish.
        /// </param>
        /// <param name="overwrite">
        /// If true, existing entries on OpenKeys will be overwritten.
        /// </param>
        /// <param name="tenantId">
        /// The tenant ID the certificate is assigned to.
        /// </param>
        /// <param name="cancellationToken">
        /// A token used for cancelling the operation.
        /// </param>
        /// <returns></returns>
        Task PublishCertificatesAsync(IEnumerable<X509Certificate2> certificates, bool overwrite, int tenantId, CancellationToken cancellationToken);
    }
}
