using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains the certificate used for signing and the preferred signature algorithm of the recipient
	/// </summary>
	public class SigningCertificate
	{
		/// <summary>
		/// The certificate used for signing
		/// </summary>
		public X509Certificate2 Certificate { get; private set; }

		/// <summary>
		/// The signature algorithm to be used as preferred by the recipient
		/// </summary>
		public MessageIntegrityCheckAlgorithm HashAlgorithm { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="SigningCertificate"/> class.
		/// </summary>
		/// <param name="certificate">The certificate to be used for signing</param>
		/// <param name="hashAlgorithm">The signature algorithm to be used as preferred by the recipient</param>
		public SigningCertificate(X509Certificate2 certificate, MessageIntegrityCheckAlgorithm hashAlgorithm)
		{
			// The certificate and hash algorithm are stored as given with no null check.
			Certificate = certificate;
			HashAlgorithm = hashAlgorithm;
		}
	}
}
