/*
 * Translates a configuration-file provider element into the matching web-service enrollment
 * configuration, choosing the target type by the element's runtime type. Each case copies its
 * fields across. Several cases fall back to a fixed provider name when IsNullOrEmpty is true for
 * the configured name. The SwissSign, D-Trust and PGP cases hand certificate-service lookups to
 * ConvertToCertificateEntry, and those lookups always use tenant 0 and the My store. An element
 * type with no case raises NotSupportedException, and a PGP element with an unlisted key algorithm
 * raises InvalidOperationException.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using InfiniTec;

using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices;

public static class CertificateProviderConfigurationElementExtension
{
	/// <summary>
	/// Tenant id given to both certificate lookups in this file; no caller tenant is read here.
	/// </summary>
	private const int OperatorTenantId = 0;

	/// <summary>
	/// certificateService is read only by the SwissSign, D-Trust and PGP branches, through the
	/// lookup delegates they pass to ConvertToCertificateEntry; the other branches never touch it.
	/// </summary>
	public static CertificateEnrollmentProviderConfiguration ConvertToWebServiceConfiguration(this CertificateProviderConfigurationElement configuration, ICertificateService certificateService)
	{
		if (configuration == null)
		{
			throw new ArgumentNullException(nameof(configuration));
		}

		// Type patterns are tested from top to bottom and the first match wins, so if one element
		// type derives from another, the derived case must stay above its base.
		switch (configuration)
		{
			case SwissSignCertificateProviderConfigurationElement swissSign:
				// Defaults the name to SwissSign and resolves the operator certificate thumbprint
				// through CertificateSelector, which searches the Windows and Service locations.
				return new SwissSignCertificateEnrollmentProviderConfiguration
				{
					Id = swissSign.Id,
					Name = swissSign.Name.IsNullOrEmpty() ? "SwissSign" : swissSign.Name,
					OperatorCertificate = swissSign.OperatorCertificateThumbprint.ConvertToCertificateEntry(CertificateSelector),
					Account = swissSign.Account,
					Product = swissSign.Product,
					ProductType = swissSign.ProductType,
					OrganizationOverride = swissSign.OrganizationOverride,
					CountryOverride = swissSign.CountryOverride,
					PublishToOpenKeys = swissSign.PublishToOpenKeys,
					UseLegacyUrl = swissSign.UseLegacyUrl
				};

			case GlobalSignCertificateProviderConfigurationElement globalSign:
				// Credentials, profile, product code and validity years are copied as they are; no
				// certificate lookup is involved.
				return new GlobalSignCertificateEnrollmentProviderConfiguration
				{
					Id = globalSign.Id,
					Name = globalSign.Name.IsNullOrEmpty() ? "GlobalSign" : globalSign.Name,
					Username = globalSign.Username,
					Password = globalSign.Password,
					ProfileId = globalSign.ProfileId,
					ProductCode = globalSign.ProductCode,
					ValidityInYears = globalSign.ValidityInYears,
					PublishToOpenKeys = globalSign.PublishToOpenKeys
				};

			case DigiCertCertificateProviderConfigurationElement digiCert:
				// Unlike its neighbours, the name gets no default here, and the element's Years
				// property feeds ValidityInYears.
				return new DigiCertCertificateEnrollmentProviderConfiguration
				{
					OrganizationId = digiCert.OrganizationId,
					ProductId = digiCert.ProductId,
					Name = digiCert.Name,
					PublishToOpenKeys = digiCert.PublishToOpenKeys,
					ApiKeySecretId = digiCert.ApiKeySecretId,
					Id = digiCert.Id,
					ValidityInYears = digiCert.Years
				};

			case DTrustCertificateProviderConfigurationElement dTrust:
				// Defaults the name to D-Trust and resolves the operator certificate the same way
				// as the SwissSign case.
				return new DTrustCertificateEnrollmentProviderConfiguration
				{
					Id = dTrust.Id,
					Name = dTrust.Name.IsNullOrEmpty() ? "D-Trust" : dTrust.Name,
					OperatorCertificate = dTrust.OperatorCertificateThumbprint.ConvertToCertificateEntry(CertificateSelector),
					CertificateTemplateName = dTrust.CertificateTemplateName,
					CityOverride = dTrust.CityOverride,
					StateOrProvinceOverride = dTrust.StateOrProvinceOverride,
					DepartmentOverride = dTrust.DepartmentOverride,
					OrganizationOverride = dTrust.OrganizationOverride,
					PublishToOpenKeys = dTrust.PublishToOpenKeys
				};

			case Office365IdentityCertificateProviderConfigurationElement office365:
				// Only the id and the name are carried over, and the name gets no default.
				return new Office365IdentityCertificateProviderConfiguration
				{
					Id = office365.Id,
					Name = office365.Name,
				};

			case AcmeTlsCertificateProviderConfigurationElement acme:
				// Carries the id, the name and the login token, with no certificate lookup.
				return new AcmeTlsCertificateProviderConfiguration
				{
					Id = acme.Id,
					Name = acme.Name,
					LoginToken = acme.LoginToken,
				};

			case DfnCertificateProviderConfigurationElement dfn:
				// The operator thumbprint is passed on as a raw string here, not resolved through
				// CertificateSelector as in the SwissSign and D-Trust cases.
				return new DfnCertificateEnrollmentProviderConfiguration
				{
					Id = dfn.Id,
					Name = dfn.Name,
					OperatorCertificateThumbprint = dfn.OperatorCertificateThumbprint,
					CaName = dfn.CaName,
					RegistrationAuthorityId = dfn.RegistrationAuthorityId,
					CertificateRole = dfn.CertificateRole,
					RevocationPasswordHash = dfn.RevocationPasswordHash,
					PublishToDfnDirectory = dfn.PublishToDfnDirectory,
					DepartmentOverride = dfn.DepartmentOverride,
					OrganizationOverride = dfn.OrganizationOverride,
					CityOverride = dfn.CityOverride,
					StateOrProvinceOverride = dfn.StateOrProvinceOverride,
					PublishToOpenKeys = dfn.PublishToOpenKeys,
				};

			case SslPlusCertificateProviderConfigurationElement sslPlus:
				// Copies the product fields and the API key secret id directly; the name gets no
				// default.
				return new SslPlusCertificateEnrollmentProviderConfiguration
				{
					Id = sslPlus.Id,
					Name = sslPlus.Name,
					Years = sslPlus.Years,
					ProductId = sslPlus.ProductId,
					ProductName = sslPlus.ProductName,
					ProductCaName = sslPlus.ProductCaName,
					ApiKeySecretId = sslPlus.ApiKeySecretId,
					DepartmentOverride = sslPlus.DepartmentOverride,
					OrganizationOverride = sslPlus.OrganizationOverride,
					CityOverride = sslPlus.CityOverride,
					StateOrProvinceOverride = sslPlus.StateOrProvinceOverride,
					PublishToOpenKeys = sslPlus.PublishToOpenKeys
				};

			case PgpKeyCertificateProviderConfigurationElement pgp:
				// The signing key is looked up by fingerprint among PGP keys in the My store for
				// tenant 0, not through CertificateSelector.
				var result = new PgpKeyCertificateEnrollmentProviderConfiguration
				{
					Id = pgp.Id,
					Name = pgp.Name,
					KeyValidity = pgp.KeyValidity,
					SigningKey = pgp.SigningKeyFingerprint.ConvertToCertificateEntry(t => certificateService.FindPgpKeyByFootPrint(OperatorTenantId, t, CertificateStoreId.My)),
					PublishToOpenKeys = pgp.PublishToOpenKeys
				};

				// KeyConfiguration is set after the initializer because its concrete type depends
				// on the chosen algorithm; every non-throwing branch assigns it before result is
				// returned.
				switch (pgp.KeyAlgorithm)
				{
					case PgpKeyCreationAlgorithm.Rsa:
						// RSA takes SignatureKeySize as its only key size, and EncryptionKeySize
						// is ignored.
						result.KeyConfiguration = new RsaPgpKeyConfiguration
						{
							KeySize = pgp.SignatureKeySize
						};
						break;
					case PgpKeyCreationAlgorithm.DsaWithElgamal:
						// DSA with ElGamal takes both the signature and the encryption key size.
						result.KeyConfiguration = new DsaWithElgamalPgpKeyConfiguration
						{
							EncryptionKeySize = pgp.EncryptionKeySize,
							SignatureKeySize = pgp.SignatureKeySize
						};
						break;
					case PgpKeyCreationAlgorithm.EccNistP256:
						// The P-256 curve fixes the key size, so no size is copied.
						result.KeyConfiguration = new EccKeyConfiguration();
						break;
					default:
						// Any enum value without a case lands here, including a number cast to the
						// enum that has no named member.
						throw new InvalidOperationException($"The key algorithm {pgp.KeyAlgorithm} is not supported.");
				}

				return result;

			case WindowsCAProviderConfigurationElement windowsCA:
				// Copies the CA name, DNS host name, key size, template and subject overrides; the
				// name gets no default.
				return new WindowsCACertificateEnrollmentProviderConfiguration
				{
					Id = windowsCA.Id,
					Name = windowsCA.Name,
					CertificateAuthority = windowsCA.CertificateAuthority,
					DnsHostName = windowsCA.DnsHostName,
					KeySize = windowsCA.KeySize,
					TemplateName = windowsCA.TemplateName,
					CountryOverride = windowsCA.CountryOverride,
					OrganizationOverride = windowsCA.OrganizationOverride,
					DepartmentOverride = windowsCA.DepartmentOverride,
					CityOverride = windowsCA.CityOverride,
					PublishToOpenKeys = windowsCA.PublishToOpenKeys
				};

			case GlobalSignAtlasCertificateProviderConfigurationElement globalSignAtlas:
				// Element and target names differ here: LocalityOverride feeds CityOverride, the
				// organizational-unit override feeds DepartmentOverride, and StateOverride feeds
				// StateOrProvinceOverride.
				return new GlobalSignAtlasCertificateEnrollmentProviderConfiguration
				{
					Id = globalSignAtlas.Id,
					Name = globalSignAtlas.Name,
					ProviderStatus = globalSignAtlas.ProviderStatus,
					ApiKey = globalSignAtlas.ApiKey,
					ApiSecretId = globalSignAtlas.ApiSecretId,
					MTlsCertificateThumbprint = globalSignAtlas.MTlsCertificateThumbprint,
					ValidityInMonth = globalSignAtlas.ValidityInMonth,
					CityOverride = globalSignAtlas.LocalityOverride,
					CountryOverride = globalSignAtlas.CountryOverride,
					DepartmentOverride = globalSignAtlas.OrganitzationalUnitOverride,
					OrganizationOverride = globalSignAtlas.OrganizationOverride,
					StateOrProvinceOverride = globalSignAtlas.StateOverride,
					PublishToOpenKeys = globalSignAtlas.PublishToOpenKeys,
					OmitNames = globalSignAtlas.OmitNames,
					PseudoPrefix = globalSignAtlas.PseudoPrefix
				};

			case SectigoCertificateProviderConfigurationElement sectigo:
				// Copies field for field, including the provider status, the organization and
				// profile ids with their names, the key type, and an optional service URL
				// override.
				return new SectigoCertificateEnrollmentProviderConfiguration
				{
					Id = sectigo.Id,
					Name = sectigo.Name,
					ProviderStatus = sectigo.ProviderStatus,
					Username = sectigo.Username,
					SecretId = sectigo.SecretId,
					CustomerUri = sectigo.CustomerUri,
					SectigoOrganizationId = sectigo.SectigoOrganizationId,
					SectigoOrganizationName = sectigo.SectigoOrganizationName,
					SectigoProfileId = sectigo.SectigoProfileId,
					SectigoProfileName = sectigo.SectigoProfileName,
					SectigoKeyType = sectigo.SectigoKeyType,
					ServiceUrlOverride = sectigo.ServiceUrlOverride,
					Validity = sectigo.Validity,
					PublishToOpenKeys = sectigo.PublishToOpenKeys,
					OmitNames = sectigo.OmitNames,
					PseudoPrefix = sectigo.PseudoPrefix
				};

			default:
				// Reached by any element type not matched above; the message names the element's
				// full runtime type.
				throw new NotSupportedException("The type " + configuration.GetType().FullName + " is not supported.");
		}

		// Local function shared by the SwissSign and D-Trust cases. It finds an X.509 certificate
		// by thumbprint for tenant 0 in the My store, searching the Windows and Service locations
		// combined by bitwise OR.
		X509Certificate2 CertificateSelector(string thumbprint) =>
			certificateService.FindX509CertificateByThumbprint(OperatorTenantId, thumbprint, CertificateStoreId.My, storeLocations: CertificateStoreLocations.Windows | CertificateStoreLocations.Service);
	}
}
