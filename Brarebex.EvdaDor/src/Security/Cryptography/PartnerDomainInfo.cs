using System;

using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.Trust;
using Brarebex.EvdaDor.WebServices;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains metadata about a partner organization.
	/// </summary>
	public class PartnerDomainInfo
	{
		/// <summary>
		/// The domain this data applies to.
		/// </summary>
		public string Domain { get; }

		/// <summary>
		/// The number of addressed directly configured for this domain.
		/// </summary>
		public int UserEntries { get; }

		/// <summary>
		/// The preferred cryptographic technology of this recipient.
		/// </summary>
		public CryptographicTechnologyPreference? PreferredTechnology { get; }

		/// <summary>
		/// The shared secret used for symmetric encryption.
		/// </summary>
		public string SymmetricEncryptionPassword { get; }

		/// <summary>
		/// The Set of content filters for inbound content filters to be used when sending emails to this recipient.
		/// </summary>
		public string InboundContentFilterSet { get; }

		/// <summary>
		/// The Set of content filters for outbound content filters to be used when sending emails to this recipient.
		/// </summary>
		public string OutboundContentFilterSet { get; }

		/// <summary>
		/// The message integrity check algorithm to be used when signing emails sent to this recipient.
		/// </summary>
		public MessageIntegrityCheckAlgorithm? SignatureAlgorithm { get; }

		/// <summary>
		/// The encryption algorithm to be used when encrypting emails sent to this recipient.
		/// </summary>
		public EncryptionAlgorithm? EncryptionAlgorithm { get; }

		/// <summary>
		/// The rsa encryption padding to be used when encrypting emails sent to this recipient.
		/// </summary>
		public RsaEncryptionPadding? EncryptionPaddingAlgorithm { get; }

		/// <summary>
		/// The rsa signature padding to be used when encrypting emails sent to this recipient.
		/// </summary>
		public RsaSignaturePadding? SignaturePaddingAlgorithm { get; }

		/// <summary>
		/// The algorithms check, determine if after encryption / signing the algorithms can be changed. 
		/// If false, the algorithms can be changed externaly (ex. upgrade algorithms).
		/// </summary>
		public bool? AreAlgorithmsPinned { get; }

		/// <summary>
		/// Marks if the domain key (a legacy setting) is available.
		/// </summary>
		public bool HasDomainKey { get; }

		/// <summary>
		/// The url protection settings applied when sending emails to this recipient.
		/// </summary>
		public UrlProtectionSettings UrlProtection { get; }

		/// <summary>
		/// Gravity to be used when presenting and sorting trust scores for this domain.
		/// </summary>
		public int Gravity { get; }

		/// <summary>
		/// The level of trust this partner is considered to have.
		/// </summary>
		public int LevelOfTrust { get; }

		/// <summary>
		/// The point in time this data was added to trust list.
		/// </summary>
		public DateTime Created { get; }

		/// <summary>
		/// Data about trusted subnets encoded in the form: IPAddress1||SubnetMask1||IPAddress2||SubnetMask2||...
		/// </summary>
		public byte[] TrustedSubnetsData { get; }

		/// <summary>
		/// The connection security requirements applied when sending to this recipient. (ex. Plain, ..., Encrypted, ..., Certificate).
		/// </summary>
		public DomainConnectionSecurityRequirement RequiredConnectionSecurity { get; }

		/// <summary>
		/// Information about the certificates (groups) and PGP keys (hkp server) to use for this recipient.
		/// </summary>
		public byte[] CertificateData { get; }

		/// <summary>
		/// The language to be used for hint emails sent to this recipient.
		/// </summary>
		public string EmailHintLanguage { get; }

		/// <summary>
		/// The languages to be used for partnership notifications sent to this recipient.
		/// </summary>
		public string[] NotificationLanguages { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="PartnerDomainInfo"/> type.
		/// </summary>
		public PartnerDomainInfo(string domain,
			int userEntries,
			CryptographicTechnologyPreference? preferredTechnology,
			bool? areAlgorithmsPinned,
			MessageIntegrityCheckAlgorithm? signatureAlgorithm,
			RsaSignaturePadding? signaturePaddingAlgorithm,
			EncryptionAlgorithm? encryptionAlgorithm,
			RsaEncryptionPadding? encryptionPaddingAlgorithm,
			string symmetricEncryptionPassword,
			string inboundContentFilterSet,
			string outboundContentFilterSet,
			string emailHintLanguage,
			string[] notificationLanguages,
			bool hasDomainKey,
			int gravity,
			int levelOfTrust,
			DateTime created,
			byte[] trustedSubnetsData,
			DomainConnectionSecurityRequirement requiredConnectionSecurity,
			byte[] certificateData,
			UrlProtectionSettings urlProtection)
		{
			// An empty domain is rejected like null, both with ArgumentNullException.
			if (domain.IsNullOrEmpty())
			{
				throw new ArgumentNullException(nameof(domain));
			}
			Domain = domain;
			// The remaining values are stored unchecked; null nullable settings mean not
			// configured for the domain.
			UserEntries = userEntries;
			PreferredTechnology = preferredTechnology;
			SymmetricEncryptionPassword = symmetricEncryptionPassword;
			InboundContentFilterSet = inboundContentFilterSet;
			OutboundContentFilterSet = outboundContentFilterSet;
			AreAlgorithmsPinned = areAlgorithmsPinned;
			EncryptionAlgorithm = encryptionAlgorithm;
			EncryptionPaddingAlgorithm = encryptionPaddingAlgorithm;
			SignatureAlgorithm = signatureAlgorithm;
			SignaturePaddingAlgorithm = signaturePaddingAlgorithm;
			HasDomainKey = hasDomainKey;
			Gravity = gravity;
			LevelOfTrust = levelOfTrust;
			Created = created;
			// The subnet and certificate byte arrays are stored by reference, not copied.
			TrustedSubnetsData = trustedSubnetsData;
			RequiredConnectionSecurity = requiredConnectionSecurity;
			CertificateData = certificateData;
			UrlProtection = urlProtection;
			EmailHintLanguage = emailHintLanguage;
			// The language array is stored by reference, so changes made by the caller later show
			// through this property.
			NotificationLanguages = notificationLanguages;
		}
	}
}
