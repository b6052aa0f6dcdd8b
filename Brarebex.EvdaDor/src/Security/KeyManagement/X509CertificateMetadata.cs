using System;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Represents a class containing metadata about X509 certificates.
	/// </summary>
	public class X509CertificateMetadata : ICrypgographicKeyMetadata
	{
		/// <summary>
		/// Initialize an instance of the <see cref="X509CertificateMetadata"/>.
		/// </summary>
		/// <param name="certificate">Certificate to evaluate.</param>
		public X509CertificateMetadata(X509Certificate2 certificate)
		{
			// Only the expiry date is kept; no reference to the certificate is held.
			ValidTo = certificate.NotAfter;
		}

		/// <summary>
		/// Initialize an instance of the <see cref="X509CertificateMetadata"/>.
		/// </summary>
		/// <param name="certificate">Certificate to evaluate.</param>
		public X509CertificateMetadata(IX509CertificateInfo certificate)
		{
			// Only the expiry date is kept; no reference to the certificate info is held.
			ValidTo = certificate.NotAfter;
		}

		/// <summary>
		/// The NotAfter field from the certificate if given
		/// </summary>
		public DateTime? ValidTo { get; }
	}
}
