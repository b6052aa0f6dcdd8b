using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Defines settings for signing or encrypting mime using the S/MIME protocol
	/// </summary>
	public sealed class SMimeSigningAndEncryptionSettings : SigningAndEncryptionSettings
	{
		/// <summary>
		/// The certificates used for initial encryption.
		/// If no certificates are set the certificate store is queried for the recipient's email address.
		/// </summary>
		public IReadOnlyCollection<X509Certificate2> EncryptionCertificates { get; }

		/// <summary>
		/// RSA encryption padding setting defining the padding algorithm.
		/// When no value is assigned this property the padding algorithm used is derived from the encryption certificate.
		/// </summary>
		public RsaEncryptionPadding? RsaEncryptionPadding { get; set; }

		/// <summary>
		/// RSA signature padding setting defining the padding algorithm.
		/// When no value is assigned this property the padding algorithm used is derived from the signing certificate.
		/// </summary>
		public RsaSignaturePadding? RsaSignaturePadding { get; }

		/// <summary>
		/// Creates a new instance of <see cref="SMimeSigningAndEncryptionSettings"/> type.
		/// </summary>
		/// <param name="encryptionCertificates">The certificates used for initial encryption.</param>
		/// <param name="encryptionEncryptionAlgorithm">Protocol agnostic encryption algorithm.</param>
		/// <param name="signatureAlgorithm">Protocol agnostic message integrity check algorithm.</param>
		/// <param name="rsaEncryptionPadding">RSA encryption padding setting defining the padding algorithm.</param>
		/// <param name="rsaSignaturePadding">RSA signature padding setting defining the padding algorithm.</param>
		/// <param name="areAlgorithmsPinned">Marks, if after encryption / signing changing of the algorithms is allowed.</param>
		public SMimeSigningAndEncryptionSettings(IReadOnlyCollection<X509Certificate2> encryptionCertificates, EncryptionAlgorithm? encryptionEncryptionAlgorithm, MessageIntegrityCheckAlgorithm? signatureAlgorithm, RsaEncryptionPadding? rsaEncryptionPadding, RsaSignaturePadding? rsaSignaturePadding, bool areAlgorithmsPinned)
			: base(encryptionEncryptionAlgorithm, signatureAlgorithm, areAlgorithmsPinned)
		{
			// The collection is stored as given; the default instance passes an empty list, so an
			// empty collection leads to the store lookup described on the property.
			EncryptionCertificates = encryptionCertificates;
			// Null paddings are kept so the padding is taken from the certificate; in the grouping
			// keys a null padding adds an empty string.
			RsaEncryptionPadding = rsaEncryptionPadding;
			RsaSignaturePadding = rsaSignaturePadding;
		}

		/// <summary>
		/// A string to identify the settings instance for signing support.
		/// </summary>
		public override string SigningGroupingKey => base.SigningGroupingKey + RsaSignaturePadding.ToString();

		/// <summary>
		/// A string to identify the settings instance for encryption support.
		/// </summary>
		public override string EncryptionGroupingKey => base.EncryptionGroupingKey + RsaEncryptionPadding.ToString();

		/// <summary>
		/// Gets the default instance of <see cref="SMimeSigningAndEncryptionSettings"/>
		/// </summary>
		public static SMimeSigningAndEncryptionSettings Default { get; } = new SMimeSigningAndEncryptionSettings(new List<X509Certificate2>(), null, MessageIntegrityCheckAlgorithm.Sha256, null, null, false);
	}
}
