using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains the certificate used for encryption and the preferred algorithm of the recipient
	/// </summary>
	public class EncryptionCertificate
	{
		/// <summary>
		/// The certificate used for encryption
		/// </summary>
		public X509Certificate2 Certificate { get; private set; }

		/// <summary>
		/// The algorithm to be used for encryption as preferred by the recipient
		/// </summary>
		public EncryptionAlgorithm EncryptionAlgorithm { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="EncryptionCertificate"/> class.
		/// </summary>
		/// <param name="certificate">The certificate used for encryption</param>
		/// <param name="encryptionAlgorithm">The algorithm to be used for encryption as preferred by the recipient</param>
		public EncryptionCertificate(X509Certificate2 certificate, EncryptionAlgorithm encryptionAlgorithm)
		{
			// The certificate and algorithm are stored as given with no null check.
			Certificate = certificate;
			EncryptionAlgorithm = encryptionAlgorithm;
		}
	}
}
