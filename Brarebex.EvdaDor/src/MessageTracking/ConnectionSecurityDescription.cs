using System.Security.Authentication;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The transport security of an SMTP connection: the TLS protocol and cipher suite, or None.
    /// </summary>
    public sealed class ConnectionSecurityDescription
    {
        public SslProtocols Protocol { get; }
        public string CipherSuite { get; }

        public ConnectionSecurityDescription(SslProtocols protocol, string cipherSuite)
        {
            Protocol = protocol;
            CipherSuite = cipherSuite;
        }
    }
}
