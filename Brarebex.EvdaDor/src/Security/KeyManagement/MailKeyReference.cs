using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Represents information necessary to determine a specific certificate or Pgp key.
	/// </summary>
	public abstract class MailKeyReference
	{
		/// <summary>
		/// Thumbprint of the certificate or Pgp key.
		/// </summary>
		public string Thumbprint { get; }

		/// <summary>
		/// Type of the key
		/// </summary>
		public KeyType KeyType { get; }

		/// <summary>
		/// The tenant that contains the certificates
		/// </summary>
		public int TenantId { get; }

		/// <summary>
		/// Gets information about the metadata of the key (expire dates and other information)
		/// </summary>
		public Lazy<ICrypgographicKeyMetadata> Metadata { get; }

		/// <summary>
		/// Creates a new instance of the MailKeyReference type.
		/// </summary>
		/// <param name="thumbprint">Thumbprint of the certificate or Pgp key.</param>
		/// <param name="keyType">The type of the key.</param>
		/// <param name="certificateService">The service to use for certificate searches.</param>
		/// <param name="tenantId">The tenant to search the certificates in</param>
		protected MailKeyReference(string thumbprint, KeyType keyType, ICertificateService certificateService, int tenantId)
		{
			// Checked eagerly because the service is captured by the lazy metadata loader and a
			// null would otherwise only fail on first access.
			if (certificateService == null)
			{
				throw new ArgumentNullException(nameof(certificateService));
			}

			// An empty thumbprint is treated like null and rejected.
			Thumbprint = thumbprint.NullForEmpty() ?? throw new ArgumentNullException(nameof(thumbprint));
			KeyType = keyType;
			TenantId = tenantId;
			// The lookup is deferred until Metadata is first read and its result, including null,
			// is then cached for the lifetime of this reference.
			Metadata = new Lazy<ICrypgographicKeyMetadata>(() =>
			{
				switch (keyType)
				{
					case KeyType.X509Certificate:
						// A certificate that is not found yields null metadata instead of an
						// exception.
						var certificateInfo = certificateService.FindX509CertificateByThumbprint(tenantId, thumbprint, CertificateStoreId.Auto, storeLocations: CertificateStoreLocations.Service);
						return certificateInfo != null ? new X509CertificateMetadata(certificateInfo) : null;
					case KeyType.PgpKey:
						// PGP keys are searched only in the My store, unlike certificates, which
						// use the Auto store at the service location.
						return certificateService.FindPgpKeyByFootPrint(tenantId, thumbprint, CertificateStoreId.My)?.KeyInfo;
					default:
						// An unknown key type is only reported when Metadata is read, not when the
						// reference is built.
						throw new InvalidOperationException($"The type {keyType} is invalid.");
				}
			});
		}
	}
}
