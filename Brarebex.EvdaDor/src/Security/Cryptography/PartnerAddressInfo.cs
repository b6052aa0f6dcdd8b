using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.WebServices;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains metadata about a partner organization.
	/// </summary>
	public sealed class PartnerAddressInfo
	{
		/// <summary>
		/// The used tenant.
		/// </summary>
		public int TenantId { get; }

		/// <summary>
		/// The email address of the recipient to which this data belongs.
		/// </summary>
		public EmailAddress EmailAddress { get; }

		/// <summary>
		/// The preferred cryptographic technology of this recipient.
		/// </summary>
		public CryptographicTechnologyPreference? PreferredTechnology { get; }

		/// <summary>
		/// The shared secret used for symmetric encryption.
		/// </summary>
		public string SymmetricEncryptionPassword { get; }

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
		/// If false, the algorithms can be changed axternaly (ex. upgrade algorithms).
		/// </summary>
		public bool? AreAlgorithmsPinned { get; }

		/// <summary>
		/// The Set of content filters for inbound content filters to be used when sending emails to this recipient.
		/// </summary>
		public string InboundContentFilterSet { get; }

		/// <summary>
		/// The Set of content filters for outbound content filters to be used when sending emails to this recipient.
		/// </summary>
		public string OutboundContentFilterSet { get; }

		/// <summary>
		/// The language to be used for hint emails sent to this recipient.
		/// </summary>
		public string EmailHintLanguage { get; }

		/// <summary>
		/// The languages to be used for partnership notifications sent to this recipient.
		/// </summary>
		public string[] NotificationLanguages { get; }

		/// <summary>
		/// The url protection settings applied when sending emails to this recipient.
		/// </summary>
		public UrlProtectionSettings UrlProtection { get; }

		/// <summary>
		/// Information about the exact certificates / keys to use for this recipient.
		/// </summary>
		public IReadOnlyCollection<MailKeyReference> CertificateInfo { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="PartnerAddressInfo"/> type.
		/// </summary>
		/// <param name="tenantId">The tenant this data is for.</param>
		/// <param name="emailAddress">The email address of the recipient to which this data belongs.</param>
		public PartnerAddressInfo(int tenantId, EmailAddress emailAddress)
		{
			// Only tenant and address are set; every optional setting stays null and
			// CertificateInfo becomes empty instead of null.
			TenantId = tenantId;
			EmailAddress = emailAddress;
			CertificateInfo = Array.Empty<MailKeyReference>();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="PartnerAddressInfo"/> type.
		/// </summary>
		/// <param name="tenantId">The tenant this data is for.</param>
		/// <param name="emailAddress">The email address of the recipient to which this data belongs.</param>
		/// <param name="certificateInfo">Information about the exact certificates / keys to use for this recipient.</param>
		public PartnerAddressInfo(int tenantId, EmailAddress emailAddress, IEnumerable<MailKeyReference> certificateInfo)
		{
			// The address is not checked for null by any constructor here.
			TenantId = tenantId;
			EmailAddress = emailAddress;
			// A null sequence becomes an empty collection, so CertificateInfo is never null after
			// construction.
			CertificateInfo = (certificateInfo ?? Enumerable.Empty<MailKeyReference>()).MaterializeIfRequired();
		}

		/// <summary>
		/// Creates a new instance of the <see cref="PartnerAddressInfo"/> type.
		/// </summary>
		/// <param name="tenantId">The tenant this data is for.</param>
		/// <param name="emailAddress">The email address of the recipient to which this data belongs.</param>
		/// <param name="preferredTechnology">The preferred cryptographic technology of this recipient.</param>
		/// <param name="symmetricEncryptionPassword">The shared secret used for symmetric encryption.</param>
		/// <param name="areAlgorithmsPinned">The algorithms check, determine if after encryption / signing the algorithms can be changed.</param>
		/// <param name="signatureAlgorithm">The message integrity check algorithm to be used when signing emails sent to this recipient.</param>
		/// <param name="signaturePaddingAlgorithm">The rsa signature padding to be used when encrypting emails sent to this recipient.</param>
		/// <param name="encryptionAlgorithm">The encryption algorithm to be used when encrypting emails sent to this recipient.</param>
		/// <param name="encryptionPaddingAlgorithm">The rsa encryption padding to be used when encrypting emails sent to this recipient.</param>
		/// <param name="inboundContentFilterSet">The Set of content filters for inbound content filters to be used when sending emails to this recipient.</param>
		/// <param name="outboundContentFilterSet">The Set of content filters for outbound content filters to be used when sending emails to this recipient.</param>
		/// <param name="emailHintLangugage">The language to be used for hint emails sent to this recipient.</param>
		/// <param name="notificationLanguages">The languages to be used for partnership notifications sent to this recipient.</param>
		/// <param name="certificateInfo">Information about the exact certificates / keys to use for this recipient.</param>
		/// <param name="urlProtection">The url protection settings applied when sending emails to this recipient.</param>
		public PartnerAddressInfo(int tenantId,
			EmailAddress emailAddress,
			CryptographicTechnologyPreference? preferredTechnology,
			string symmetricEncryptionPassword,
			bool? areAlgorithmsPinned,
			MessageIntegrityCheckAlgorithm? signatureAlgorithm,
			RsaSignaturePadding? signaturePaddingAlgorithm,
			EncryptionAlgorithm? encryptionAlgorithm,
			RsaEncryptionPadding? encryptionPaddingAlgorithm,
			string inboundContentFilterSet,
			string outboundContentFilterSet,
			string emailHintLangugage,
			string[] notificationLanguages,
			IEnumerable<MailKeyReference> certificateInfo,
			UrlProtectionSettings urlProtection)
		{
			// All optional settings are stored as given; null means the value is not set for this
			// address.
			TenantId = tenantId;
			EmailAddress = emailAddress;
			PreferredTechnology = preferredTechnology;
			// The shared secret is kept in plain form as passed in.
			SymmetricEncryptionPassword = symmetricEncryptionPassword;
			SignatureAlgorithm = signatureAlgorithm;
			EncryptionAlgorithm = encryptionAlgorithm;
			EncryptionPaddingAlgorithm = encryptionPaddingAlgorithm;
			SignaturePaddingAlgorithm = signaturePaddingAlgorithm;
			AreAlgorithmsPinned = areAlgorithmsPinned;
			InboundContentFilterSet = inboundContentFilterSet;
			OutboundContentFilterSet = outboundContentFilterSet;
			EmailHintLanguage = emailHintLangugage;
			// The language array is stored by reference, so changes made by the caller later show
			// through this property.
			NotificationLanguages = notificationLanguages;
			UrlProtection = urlProtection;
			// A null sequence becomes an empty collection, so CertificateInfo is never null.
			CertificateInfo = (certificateInfo ?? Enumerable.Empty<MailKeyReference>()).MaterializeIfRequired();
		}
	}
}
