namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Represents information necessary to determine a specific certificate or Pgp key that has a public key associated.
	/// </summary>
	public class PublicMailKeyReference : MailKeyReference
	{
		/// <summary>
		/// Creates a new instance of the <see cref="PublicMailKeyReference"/> type.
		/// </summary>
		/// <param name="thumbprint">Thumbprint of the certificate or Pgp key.</param>
		/// <param name="keyType">The key type to search for</param>
		/// <param name="certificateService">The service to use for certificate searches.</param>
		/// <param name="tenantId">The tenant to search the certificates in</param>
		public PublicMailKeyReference(string thumbprint, KeyType keyType, ICertificateService certificateService, int tenantId)
			: base(thumbprint, keyType, certificateService, tenantId)
		{
		}
	}
}
