/*
 * Plain mutable settings for an HTTP endpoint: port, certificate thumbprint, host header and
 * client certificate negotiation.
 */
namespace Brarebex.EvdaDor.Security
{
	public class WebApiHttpConfiguration
	{
		public int Port { get; set; }

		public string CertificateThumbprint { get; set; }

		public string HostHeader { get; set; }

		public bool EnableClientCertificateNegotiation { get; set; }
	}
}
