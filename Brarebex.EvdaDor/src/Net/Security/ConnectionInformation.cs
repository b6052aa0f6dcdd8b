using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Common;

namespace Brarebex.EvdaDor.Net.Security
{
    /// <summary>
    /// The TLS connection a message was received on.
    /// </summary>
    public class ConnectionInformation
    {
        /// <summary>
        /// The peer's certificate chain, end certificate first.
        /// </summary>
        public IReadOnlyList<CertificateDetails> TlsCertificateChain { get; init; } = Array.Empty<CertificateDetails>();

        /// <summary>
        /// What the validation of the peer's certificate found wrong; empty when it is valid.
        /// </summary>
        public IReadOnlyCollection<CertificateError> TlsCertificateError { get; init; } = Array.Empty<CertificateError>();
    }
}
