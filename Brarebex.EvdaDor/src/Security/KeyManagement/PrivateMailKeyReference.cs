using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Represents information necessary to determine a specific certificate or Pgp key that has a private key associated.
	/// </summary>
	public class PrivateMailKeyReference : MailKeyReference
	{
		/// <summary>
		/// Marks if the private key is used for signing.
		/// </summary>
		public bool IsActiveSigningKey { get; }

		/// <summary>
		/// Marks if the private key is used for encryption.
		/// </summary>
		public bool IsActiveEncryptionKey { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="PrivateMailKeyReference"/> type.
		/// </summary>
		/// <param name="thumbprint">Thumbprint of the certificate or Pgp key.</param>
		/// <param name="isActiveEncryptionKey">Marks if the private key is used for encryption.</param>
		/// <param name="isActiveSigningKey">Marks if the private key is used for signing.</param>
		/// <param name="keyType">The key type to search for</param>
		/// <param name="certificateService">The service to use for certificate searches.</param>
		/// <param name="tenantId">The tenant to search the certificates in</param>
		public PrivateMailKeyReference(string thumbprint, bool isActiveEncryptionKey, bool isActiveSigningKey, KeyType keyType, ICertificateService certificateService, int tenantId)
			: base(thumbprint, keyType, certificateService, tenantId)
		{
			// Both flags are independent, so one key may be active for signing, encryption, both
			// or neither.
			IsActiveSigningKey = isActiveSigningKey;
			IsActiveEncryptionKey = isActiveEncryptionKey;
		}
	}
}
