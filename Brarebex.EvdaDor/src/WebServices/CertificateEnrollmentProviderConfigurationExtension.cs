/*
 * Converts a stored certificate enrollment provider configuration into the matching configuration
 * element, and infers a D-Trust template type from a template name. ConvertToConfigurationElement
 * switches on the runtime subtype of the configuration. It copies the common fields (Id, Name,
 * usually ProviderStatus and PublishToOpenKeys) together with that provider's own settings, and
 * for some providers it turns string overrides into Override values. Both
 * InferTemplateTypeFromProductName overloads read the same static TemplateTypeMapping table, so an
 * element and a configuration with the same template name resolve to the same type.
 */
using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Holds no state apart from the read-only lookup table, which is filled once when the class is
    /// initialised and only read after that.
    /// </summary>
    public static class CertificateEnrollmentProviderConfigurationExtension
    {
        /// <summary>
        /// Template names are compared with OrdinalIgnoreCase, so "advanced_team_id_1" finds the
        /// same entry as "ADVANCED_TEAM_ID_1". The numbered, RSA-PSS and TEST_ variants all
        /// collapse onto three types; for example, "TEST_ADVANCED_ENTERPRISE_ID_RSA-PSS" yields
        /// AdvancedEnterpriseId. Adding a key that differs from an existing key only by case makes
        /// the collection initializer throw, so the type fails to initialise.
        /// </summary>
        private static readonly IDictionary<string, DTrustCertificateEnrollmentTemplateType> TemplateTypeMapping = new Dictionary<string, DTrustCertificateEnrollmentTemplateType>(StringComparer.OrdinalIgnoreCase)
        {
            { "ADVANCED_PERSONAL_ID_1", DTrustCertificateEnrollmentTemplateType.AdvancedPersonalId },
            { "ADVANCED_PERSONAL_ID_2", DTrustCertificateEnrollmentTemplateType.AdvancedPersonalId },
            { "ADVANCED_ENTERPRISE_ID_1", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "ADVANCED_ENTERPRISE_ID_2", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "TEST_ADVANCED_ENTERPRISE_ID", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "ADVANCED_TEAM_ID_1", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
            { "ADVANCED_TEAM_ID_2", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
            { "ADVANCED_ENTERPRISE_ID_RSA-PSS_1", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "ADVANCED_ENTERPRISE_ID_RSA-PSS_2", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "ADVANCED_TEAM_ID_RSA-PSS_1", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
            { "ADVANCED_TEAM_ID_RSA-PSS_2", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
            { "TEST_ADVANCED_ENTERPRISE_ID_RSA-PSS", DTrustCertificateEnrollmentTemplateType.AdvancedEnterpriseId },
            { "TEST_ADVANCED_TEAM_ID_RSA-PSS", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
            { "TEST_ADVANCED_TEAM_ID", DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
        };

        /// <summary>
        /// Builds a new element on each call. The configuration must be non-null and one of the
        /// subtypes handled below. Properties that a given element type does not have are not
        /// copied.
        /// </summary>
        public static CertificateProviderConfigurationElement ConvertToConfigurationElement(this CertificateEnrollmentProviderConfiguration configuration)
        {
            // Checked explicitly because type patterns never match null, so a null would reach the
            // default branch and throw NullReferenceException from GetType() instead of a clear
            // ArgumentNullException.
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            // Type patterns are tried from top to bottom and the first matching subtype picks the
            // element. Every branch returns or throws, so no case falls through.
            switch (configuration)
            {
                // SwissSign: the operator certificate entry is reduced to a thumbprint. The
                // OrganizationOverride and CountryOverride strings go through the explicit
                // conversion to Override.
                case SwissSignCertificateEnrollmentProviderConfiguration swissSignCertificateEnrollmentProviderConfiguration:
                    return new SwissSignCertificateProviderConfigurationElement
                    {
                        OperatorCertificateThumbprint = swissSignCertificateEnrollmentProviderConfiguration.OperatorCertificate.ConvertToCertificateThumbprint(),
                        Id = configuration.Id,
                        Name = configuration.Name,
                        ProviderStatus = configuration.ProviderStatus,
                        Account = swissSignCertificateEnrollmentProviderConfiguration.Account,
                        Product = swissSignCertificateEnrollmentProviderConfiguration.Product,
                        ProductType = swissSignCertificateEnrollmentProviderConfiguration.ProductType,
                        OrganizationOverride = (Override)swissSignCertificateEnrollmentProviderConfiguration.OrganizationOverride,
                        CountryOverride = (Override)swissSignCertificateEnrollmentProviderConfiguration.CountryOverride,
                        PublishToOpenKeys = swissSignCertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        UseLegacyUrl = swissSignCertificateEnrollmentProviderConfiguration.UseLegacyUrl,
                        ValidityInYears = swissSignCertificateEnrollmentProviderConfiguration.ValidityInYears,
                        PseudoPrefix = swissSignCertificateEnrollmentProviderConfiguration.PseudoPrefix
                    };

                // D-Trust: four overrides are converted to Override. TemplateType is copied as
                // stored and is not derived here from CertificateTemplateName;
                // InferTemplateTypeFromProductName is the separate way to derive it from the name.
                case DTrustCertificateEnrollmentProviderConfiguration dTrustCertificateEnrollmentProviderConfiguration:
                    return new DTrustCertificateProviderConfigurationElement
                    {
                        OperatorCertificateThumbprint = dTrustCertificateEnrollmentProviderConfiguration.OperatorCertificate.ConvertToCertificateThumbprint(),
                        CertificateTemplateName = dTrustCertificateEnrollmentProviderConfiguration.CertificateTemplateName,
                        DepartmentOverride = (Override)dTrustCertificateEnrollmentProviderConfiguration.DepartmentOverride,
                        OrganizationOverride = (Override)dTrustCertificateEnrollmentProviderConfiguration.OrganizationOverride,
                        CityOverride = (Override)dTrustCertificateEnrollmentProviderConfiguration.CityOverride,
                        StateOrProvinceOverride = (Override)dTrustCertificateEnrollmentProviderConfiguration.StateOrProvinceOverride,
                        Id = dTrustCertificateEnrollmentProviderConfiguration.Id,
                        Name = dTrustCertificateEnrollmentProviderConfiguration.Name,
                        ProviderStatus = dTrustCertificateEnrollmentProviderConfiguration.ProviderStatus,
                        PublishToOpenKeys = dTrustCertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        OmitNames = dTrustCertificateEnrollmentProviderConfiguration.OmitNames,
                        PseudoPrefix = dTrustCertificateEnrollmentProviderConfiguration.PseudoPrefix,
                        TemplateType = dTrustCertificateEnrollmentProviderConfiguration.TemplateType
                    };

                // DigiCert: ValidityInYears is stored in the element's Years, and ApiKeySecretId
                // carries an integer id.
                case DigiCertCertificateEnrollmentProviderConfiguration digiCertCertificateEnrollmentProviderConfiguration:
                    return new DigiCertCertificateProviderConfigurationElement
                    {
                        OrganizationId = digiCertCertificateEnrollmentProviderConfiguration.OrganizationId,
                        ProductId = digiCertCertificateEnrollmentProviderConfiguration.ProductId,
                        Name = configuration.Name,
                        ProviderStatus = configuration.ProviderStatus,
                        PublishToOpenKeys = configuration.PublishToOpenKeys,
                        ApiKeySecretId = digiCertCertificateEnrollmentProviderConfiguration.ApiKeySecretId,
                        Id = digiCertCertificateEnrollmentProviderConfiguration.Id,
                        Years = digiCertCertificateEnrollmentProviderConfiguration.ValidityInYears,
                        OmitNames = digiCertCertificateEnrollmentProviderConfiguration.OmitNames,
                        PseudoPrefix = digiCertCertificateEnrollmentProviderConfiguration.PseudoPrefix
                    };

                // GlobalSign: Username, Password, ProfileId, ProductCode and ValidityInYears are
                // copied as they are, and no override is converted.
                case GlobalSignCertificateEnrollmentProviderConfiguration globalSignCertificateEnrollmentProviderConfiguration:
                    return new GlobalSignCertificateProviderConfigurationElement
                    {
                        Username = globalSignCertificateEnrollmentProviderConfiguration.Username,
                        Id = configuration.Id,
                        Name = configuration.Name,
                        ProviderStatus = configuration.ProviderStatus,
                        Password = globalSignCertificateEnrollmentProviderConfiguration.Password,
                        ProfileId = globalSignCertificateEnrollmentProviderConfiguration.ProfileId,
                        ProductCode = globalSignCertificateEnrollmentProviderConfiguration.ProductCode,
                        ValidityInYears = globalSignCertificateEnrollmentProviderConfiguration.ValidityInYears,
                        PublishToOpenKeys = globalSignCertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        PseudoPrefix = globalSignCertificateEnrollmentProviderConfiguration.PseudoPrefix
                    };

                // GlobalSign Atlas: several names change here. CityOverride becomes
                // LocalityOverride, DepartmentOverride becomes OrganitzationalUnitOverride and
                // StateOrProvinceOverride becomes StateOverride, each through the Override
                // conversion. Validity stays in months.
                case GlobalSignAtlasCertificateEnrollmentProviderConfiguration globalSignAtlasCertificateEnrollmentProviderConfiguration:
                    return new GlobalSignAtlasCertificateProviderConfigurationElement
                    {
                        ApiKey = globalSignAtlasCertificateEnrollmentProviderConfiguration.ApiKey,
                        ApiSecretId = globalSignAtlasCertificateEnrollmentProviderConfiguration.ApiSecretId,
                        LocalityOverride = (Override)globalSignAtlasCertificateEnrollmentProviderConfiguration.CityOverride,
                        Id = globalSignAtlasCertificateEnrollmentProviderConfiguration.Id,
                        CountryOverride = (Override)globalSignAtlasCertificateEnrollmentProviderConfiguration.CountryOverride,
                        OrganitzationalUnitOverride = (Override)globalSignAtlasCertificateEnrollmentProviderConfiguration.DepartmentOverride,
                        MTlsCertificateThumbprint = globalSignAtlasCertificateEnrollmentProviderConfiguration.MTlsCertificateThumbprint,
                        Name = globalSignAtlasCertificateEnrollmentProviderConfiguration.Name,
                        ProviderStatus = globalSignAtlasCertificateEnrollmentProviderConfiguration.ProviderStatus,
                        OrganizationOverride = (Override)globalSignAtlasCertificateEnrollmentProviderConfiguration.OrganizationOverride,
                        PublishToOpenKeys = globalSignAtlasCertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        StateOverride = (Override)globalSignAtlasCertificateEnrollmentProviderConfiguration.StateOrProvinceOverride,
                        ValidityInMonth = globalSignAtlasCertificateEnrollmentProviderConfiguration.ValidityInMonth,
                        OmitNames = globalSignAtlasCertificateEnrollmentProviderConfiguration.OmitNames,
                        PseudoPrefix = globalSignAtlasCertificateEnrollmentProviderConfiguration.PseudoPrefix
                    };

                // The discard pattern binds no variable, so configuration is cast again to read
                // LoginToken; the cast succeeds because this pattern has just matched.
                case AcmeTlsCertificateProviderConfiguration _:
                    return new AcmeTlsCertificateProviderConfigurationElement
                    {
                        Id = configuration.Id,
                        Name = configuration.Name,
                        ProviderStatus = configuration.ProviderStatus,
                        LoginToken = ((AcmeTlsCertificateProviderConfiguration)configuration).LoginToken
                    };

                // Only Id and Name are copied; ProviderStatus and PublishToOpenKeys are not set on
                // this element.
                case Office365IdentityCertificateProviderConfiguration _:
                    return new Office365IdentityCertificateProviderConfigurationElement
                    {
                        Id = configuration.Id,
                        Name = configuration.Name
                    };

                // For PGP, the element's KeyAlgorithm and key sizes depend on the nested
                // KeyConfiguration subtype, so a second switch picks between DSA with ElGamal, RSA
                // and ECC.
                case PgpKeyCertificateEnrollmentProviderConfiguration pgpKeyCertificateEnrollmentProviderConfiguration:

                    // A missing KeyConfiguration throws here, before the inner switch. Otherwise
                    // the inner default branch would call GetType() on null.
                    PgpKeyConfiguration keyConfiguration = pgpKeyCertificateEnrollmentProviderConfiguration.KeyConfiguration ?? throw new InvalidOperationException("The KeyConfiguration must be set.");

                    switch (keyConfiguration)
                    {
                        // DSA with ElGamal fills both EncryptionKeySize and SignatureKeySize. In
                        // this branch and the next two, SigningKey?.Thumbprint leaves
                        // SigningKeyFingerprint null when no signing key is set.
                        case DsaWithElgamalPgpKeyConfiguration dsaWithElgamalPgpKeyConfiguration:

                            return new PgpKeyCertificateProviderConfigurationElement
                            {
                                Id = configuration.Id,
                                Name = configuration.Name,
                                ProviderStatus = configuration.ProviderStatus,
                                KeyValidity = pgpKeyCertificateEnrollmentProviderConfiguration.KeyValidity,
                                SigningKeyFingerprint = pgpKeyCertificateEnrollmentProviderConfiguration.SigningKey?.Thumbprint,
                                PublishToOpenKeys = configuration.PublishToOpenKeys,
                                EncryptionKeySize = dsaWithElgamalPgpKeyConfiguration.EncryptionKeySize,
                                SignatureKeySize = dsaWithElgamalPgpKeyConfiguration.SignatureKeySize,
                                KeyAlgorithm = PgpKeyCreationAlgorithm.DsaWithElgamal
                            };

                        // RSA has a single key size, which goes into SignatureKeySize;
                        // EncryptionKeySize keeps its default.
                        case RsaPgpKeyConfiguration rsaPgpKeyConfiguration:

                            return new PgpKeyCertificateProviderConfigurationElement
                            {
                                Id = configuration.Id,
                                Name = configuration.Name,
                                ProviderStatus = configuration.ProviderStatus,
                                KeyValidity = pgpKeyCertificateEnrollmentProviderConfiguration.KeyValidity,
                                SigningKeyFingerprint = pgpKeyCertificateEnrollmentProviderConfiguration.SigningKey?.Thumbprint,
                                PublishToOpenKeys = configuration.PublishToOpenKeys,
                                SignatureKeySize = rsaPgpKeyConfiguration.KeySize,
                                KeyAlgorithm = PgpKeyCreationAlgorithm.Rsa
                            };

                        // ECC carries no settings, so the element is fixed to EccNistP256 and no
                        // key size is set.
                        case EccKeyConfiguration _:

                            return new PgpKeyCertificateProviderConfigurationElement
                            {
                                Id = configuration.Id,
                                Name = configuration.Name,
                                ProviderStatus = configuration.ProviderStatus,
                                KeyValidity = pgpKeyCertificateEnrollmentProviderConfiguration.KeyValidity,
                                SigningKeyFingerprint = pgpKeyCertificateEnrollmentProviderConfiguration.SigningKey?.Thumbprint,
                                PublishToOpenKeys = configuration.PublishToOpenKeys,
                                KeyAlgorithm = PgpKeyCreationAlgorithm.EccNistP256
                            };

                        // An unrecognised PGP key subtype throws InvalidOperationException,
                        // whereas the outer default throws NotSupportedException.
                        default:
                            throw new InvalidOperationException($"The key configuration of type {keyConfiguration.GetType().FullName} is not supported.");
                    }

                // Windows CA: the override values are assigned directly, without the Override
                // conversion used for SwissSign, D-Trust and GlobalSign Atlas.
                case WindowsCACertificateEnrollmentProviderConfiguration windowsCACertificateEnrollmentProviderConfiguration:
                    return new WindowsCAProviderConfigurationElement
                    {
                        Id = windowsCACertificateEnrollmentProviderConfiguration.Id,
                        Name = windowsCACertificateEnrollmentProviderConfiguration.Name,
                        ProviderStatus = windowsCACertificateEnrollmentProviderConfiguration.ProviderStatus,
                        CertificateAuthority =  windowsCACertificateEnrollmentProviderConfiguration.CertificateAuthority,
                        DnsHostName = windowsCACertificateEnrollmentProviderConfiguration.DnsHostName,
                        KeySize = windowsCACertificateEnrollmentProviderConfiguration.KeySize,
                        TemplateName = windowsCACertificateEnrollmentProviderConfiguration.TemplateName,
                        CountryOverride = windowsCACertificateEnrollmentProviderConfiguration.CountryOverride,
                        DepartmentOverride = windowsCACertificateEnrollmentProviderConfiguration.DepartmentOverride,
                        OrganizationOverride = windowsCACertificateEnrollmentProviderConfiguration.OrganizationOverride,
                        PublishToOpenKeys = windowsCACertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        CityOverride = windowsCACertificateEnrollmentProviderConfiguration.CityOverride
                    };

                // Sectigo: the nullable SecretId, ServiceUrlOverride and the Sectigo organization
                // and profile ids and names are passed through unchanged.
                case SectigoCertificateEnrollmentProviderConfiguration sectigoCertificateEnrollmentProviderConfiguration:
                    return new SectigoCertificateProviderConfigurationElement
                    {
                        Id = sectigoCertificateEnrollmentProviderConfiguration.Id,
                        Name = sectigoCertificateEnrollmentProviderConfiguration.Name,
                        ProviderStatus = sectigoCertificateEnrollmentProviderConfiguration.ProviderStatus,
                        Username = sectigoCertificateEnrollmentProviderConfiguration.Username,
                        SecretId = sectigoCertificateEnrollmentProviderConfiguration.SecretId,
                        CustomerUri = sectigoCertificateEnrollmentProviderConfiguration.CustomerUri,
                        SectigoOrganizationId = sectigoCertificateEnrollmentProviderConfiguration.SectigoOrganizationId,
                        SectigoOrganizationName = sectigoCertificateEnrollmentProviderConfiguration.SectigoOrganizationName,
                        SectigoProfileId = sectigoCertificateEnrollmentProviderConfiguration.SectigoProfileId,
                        SectigoProfileName = sectigoCertificateEnrollmentProviderConfiguration.SectigoProfileName,
                        SectigoKeyType = sectigoCertificateEnrollmentProviderConfiguration.SectigoKeyType,
                        ServiceUrlOverride = sectigoCertificateEnrollmentProviderConfiguration.ServiceUrlOverride,
                        Validity = sectigoCertificateEnrollmentProviderConfiguration.Validity,
                        PublishToOpenKeys = sectigoCertificateEnrollmentProviderConfiguration.PublishToOpenKeys,
                        OmitNames = sectigoCertificateEnrollmentProviderConfiguration.OmitNames,
                        PseudoPrefix = sectigoCertificateEnrollmentProviderConfiguration.PseudoPrefix
                    };

                // DFN: OperatorCertificateThumbprint is copied directly, with no
                // ConvertToCertificateThumbprint call, and the overrides are assigned without the
                // Override cast.
                case DfnCertificateEnrollmentProviderConfiguration dfn:
                    return new DfnCertificateProviderConfigurationElement
                    {
                        Id = dfn.Id,
                        Name = dfn.Name,
                        ProviderStatus = dfn.ProviderStatus,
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
                        PublishToOpenKeys = dfn.PublishToOpenKeys
                    };
                // SSL Plus: copies the product and CA identifiers, the validity in years and the
                // API key secret id. The overrides are assigned without the Override conversion.
                case SslPlusCertificateEnrollmentProviderConfiguration sslPlus:
                    return new SslPlusCertificateProviderConfigurationElement
                    {
                        Id = sslPlus.Id,
                        Name = sslPlus.Name,
                        ProviderStatus = sslPlus.ProviderStatus,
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

                // Reached by any subtype not listed above, so a new provider configuration class
                // needs its own case here before it can be converted.
                default:
                    throw new NotSupportedException($"The type {configuration.GetType().FullName} is not supported.");
            }
        }

        /// <summary>
        /// Looks up the element's CertificateTemplateName in TemplateTypeMapping, ignoring case,
        /// and returns Unknown when no entry matches. For example, "ADVANCED_TEAM_ID_RSA-PSS_2"
        /// gives AdvancedTeamId and "SOMETHING_ELSE" gives Unknown. A null name makes TryGetValue
        /// throw ArgumentNullException.
        /// </summary>
        public static DTrustCertificateEnrollmentTemplateType InferTemplateTypeFromProductName(this DTrustCertificateProviderConfigurationElement configuration)
        {
            return TemplateTypeMapping.TryGetValue(configuration.CertificateTemplateName, out DTrustCertificateEnrollmentTemplateType type) ? type : DTrustCertificateEnrollmentTemplateType.Unknown;
        }

        /// <summary>
        /// Performs the same lookup on the configuration object, so both overloads resolve a name
        /// identically. A TemplateType set from this result is then copied into the element by
        /// ConvertToConfigurationElement.
        /// </summary>
        public static DTrustCertificateEnrollmentTemplateType InferTemplateTypeFromProductName(this DTrustCertificateEnrollmentProviderConfiguration configuration)
        {
            return TemplateTypeMapping.TryGetValue(configuration.CertificateTemplateName, out DTrustCertificateEnrollmentTemplateType type) ? type : DTrustCertificateEnrollmentTemplateType.Unknown;
        }
    }
}
