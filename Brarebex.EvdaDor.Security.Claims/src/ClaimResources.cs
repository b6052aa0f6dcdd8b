/*
 * Holds the resource names that claims carry as their value, and collects all of them once into a
 * sorted list that IsEvdaDorResource searches. The static constructor finds the public constant
 * strings by reflection, so adding a constant here is enough to make it a known resource. Only the
 * string value counts: several values differ from their constant's name, and ClaimsMapper and
 * LicenseFeatures build and filter claims by these values, not by the names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Brarebex.EvdaDor.Security.Claims
{
    public static class ClaimResources
    {
        /// <summary>
        /// Filled once by the static constructor and sorted with the default string comparer. Empty
        /// names are dropped, and nothing removes duplicates, so a value declared by two constants
        /// would appear twice.
        /// </summary>
        public static readonly IReadOnlyCollection<string> AllResources;

        #region Public resource

        /// <summary>
        /// Each constant's value, not its name, is what appears in claim values and what
        /// IsEvdaDorResource matches, case-sensitively.
        /// </summary>
        public const string MessageTracking = "messageTracking";
        public const string BlockedIPAddresses = "blockedIPAddresses";
        public const string Logging = "logging";
        public const string Monitoring = "monitoring";
        public const string Configuration = "configuration";
        public const string PeopleAndIdentities = "peopleAndIdentities";
        public const string Environment = "environment";
        public const string Services = "services";
        public const string Issues = "issues";
        public const string ServerPerformance = "serverPerformance";
        public const string EventLog = "eventLog";
        public const string TrustManagement = "trustManagement";
        /// <summary>
        /// This resource and the two disclaimer resources after it are removed from mapped claims
        /// when the disclaimer feature is not licensed, through LicenseFeatures.ClaimMap.
        /// </summary>
        public const string DisclaimerImage = "disclaimerImage";
        public const string DisclaimerRule = "disclaimerRule";
        public const string DisclaimerTemplate = "disclaimerTemplate";
        public const string CustomUserFields = "customUserFields";
        public const string Groups = "groups";
        /// <summary>
        /// The value is "corporateMailServer", not "corporateEmailServer"; claims and lookups use
        /// the value.
        /// </summary>
        public const string CorporateEmailServer = "corporateMailServer";
        public const string LocalDeliveryConfiguration = "localDeliveryConfiguration";
        public const string DnsConfiguration = "dnsConfiguration";
        public const string DkimKeys = "dkimKeys";
        public const string CorsPolicy = "corsPolicy";
        public const string AppModules = "appModules";
        public const string RequiredDnsEntries = "requiredDnsEntries";
        public const string UrlSafeguard = "urlSafeguard";
        public const string Users = "users";
        public const string OwnedDomains = "ownedDomains";
        public const string Profile = "profile";
        public const string UnverifiedCorporateDomains = "unverifiedCorporateDomains";
        public const string InboundSendConnectors = "inboundSendConnectors";
        public const string OutboundSendConnectors = "outboundSendConnectors";
        public const string InboundSendConnectorAssociations = "inboundSendConnectorAssociations";
        public const string OutboundSendConnectorAssociations = "outboundSendConnectorAssociations";
        public const string InsecureInboundSendConnectors = "insecureInboundSendConnectors";
        public const string AutomaticUserImports = "automaticUserImports";
        public const string CustomOffice365InboundIdentity = "customOffice365InboundIdentity";
        public const string Servers = "servers";
        public const string SmtpLogging = "smtpLogging";
        /// <summary>
        /// The constant name is singular, but its value is "tenants".
        /// </summary>
        public const string Tenant = "tenants";
        public const string UserThrottlingPolicy = "userThrottlingPolicy";
        // ClaimResource for identifying the EmailAddress corporate mail server without specifying the configuration level
        public const string EmailAddressCorporateEmailServer = "emailAddressCorporateEmailServer";
        // ClaimResource for identifying the TLS Authenticated corporate mail server without specifying the configuration level
        public const string TlsAuthenticatedCorporateEmailServer = "tlsAuthenticatedCorporateEmailServer";
        // ClaimResource for identifying the Username/Password authenticated corporate mail server without specifying the configuration level
        public const string UsernameAndPasswordAuthenticatedCorporateEmailServer = "usernameAndPasswordAuthenticatedCorporateEmailServer";
        // ClaimResource for identifying the IP Address corporate mail server without specifying the configuration level
        public const string IPAddressCorporateEmailServer = "ipAddressCorporateEmailServer";
        // ClaimResource for identifying the Microsoft 365 corporate mail server without specifying the configuration level
        public const string Office365CorporateEmailServer = "office365CorporateEmailServer";
        // Claim Resource for identifying the SPF corporate mail server without specifying the configuration level
        public const string SpfCorporateEmailServer = "spfCorporateEmailServer";
        public const string FlowGuard = "flowGuard";

        // Claim Resource for identifying the unrestricted corporate mail server without specifying the configuration level
        public const string UnrestrictedCorporateEmailServer = "unrestrictedCorporateEmailServer";
        /// <summary>
        /// Same text as ClaimTypes.License, but here it names a resource in a claim's value, not a
        /// claim type.
        /// </summary>
        public const string License = "license";
        public const string LicenseUsage = "licenseUsage";
        public const string Office365TenantValidation = "office365TenantValidation";
        public const string AdvancedSettings = "advancedSettings";
        public const string Office365AutomaticImportWithOwnClientId = "office365AutomaticImportWithOwnClientId";
        public const string GlobalOffice365AutomaticUserImportCredential = "globalOffice365AutomaticUserImportCredential";
        public const string EmailsOnHold = "emailsOnHold";
        public const string ManagedRules = "managedRules";
        public const string AuditLog = "auditLog";
        public const string Rules = "rules";
        public const string ContentFiltering = "contentFiltering";
        public const string ManagedRuleEmailRestriction = "managedRuleEmailRestriction";
        public const string SelectAnyContentFilterSet = "selectAnyContentFilterSet";
        public const string DefaultUserSettings = "defaultUserSettings";
        public const string DefaultUserSettingsForNewTenants = "defaultUserSettingsForNewTenants";
        public const string ProductInfo = "productInfo";
        public const string LargeFilesApproval = "largeFilesApproval";
        public const string LargeFilesDownload = "largeFilesDownload";
        public const string Roles = "roles";
        public const string RoleNames = "roleNames";
        public const string Theme = "theme";
        /// <summary>
        /// The value is the short form "arc", unlike the constant name.
        /// </summary>
        public const string AuthenticatedReceivedChainSettings = "arc";
        public const string Secrets = "secrets";
        public const string Reseller = "reseller";
        public const string EnrollmentProvider = "enrollmentProvider";
        public const string EnrollmentProviderDetails = "enrollmentProviderDetails";
        /// <summary>
        /// Identity administrators get read on this and every other provider-specific resource
        /// here, while EnrollmentProvider itself also gets manage.
        /// </summary>
        public const string EnrollmentProviderSwissSign = "enrollmentProviderSwissSign";
        public const string EnrollmentProviderGlobalSign = "enrollmentProviderGlobalSign";
        public const string EnrollmentProviderDtrust = "enrollmentProviderDtrust";
        public const string EnrollmentProviderDfn = "enrollmentProviderDfn";
        public const string EnrollmentProviderSslPlus = "enrollmentProviderSslPlus";
        public const string EnrollmentProviderPgp = "enrollmentProviderPgp";
        public const string EnrollmentProviderWindowsCA = "enrollmentProviderWindowsCA";
        /// <summary>
        /// The value leaves out "Windows": it is "enrollmentProviderAcme".
        /// </summary>
        public const string EnrollmentProviderWindowsAcme = "enrollmentProviderAcme";
        public const string Permissions = "permissions";
        public const string Limits = "limits";
        /// <summary>
        /// Removed from mapped claims, for every role, when the encryption feature is not licensed.
        /// </summary>
        public const string Certificates = "certificates";
        /// <summary>
        /// Removed from mapped claims when the managedCertificate feature is not licensed.
        /// </summary>
        public const string ManagedCertificatesValidations = "managedCertificatesValidations";
        /// <summary>
        /// ClaimsMapper also grants this value through a string literal for on-premise global
        /// administrators, so renaming the value here alone would make the two differ.
        /// </summary>
        public const string RoleAssignments = "roleAssignments";
        public const string TenantInformation = "tenantInformation";
        public const string DefaultDomainSetting = "defaultDomainSetting";
        public const string WebPortalSettings = "webPortalSettings";
        public const string RetrospectiveThreatNotifications = "retrospectiveThreatNotifications";
        public const string GlobalOwnedDomain = "globalOwnedDomain";
        public const string GlobalFeatureUsage = "globalFeatureUsage";
        public const string DefaultPartnerSettings = "defaultPartnerSettings";
        public const string DefaultPartnerSettingsForNewTenants = "defaultPartnerSettingsForNewTenants";
        public const string Partners = "partners";
        public const string Ec2Instance = "ec2Instance";
        public const string Ec2User = "ec2User";
        /// <summary>
        /// ClaimsMapper grants this and the two ec2 resources above whenever the environment has
        /// every Admin flag bit set, whatever roles the caller holds.
        /// </summary>
        public const string LoginLog = "loginLog";

        #endregion

        /// <summary>
        /// Runs once, before the class is first used. IsLiteral together with !IsInitOnly keeps
        /// only const fields, so AllResources and any other static readonly field are left out. The
        /// "as string" cast turns any non-string constant into null, and the empty check then drops
        /// it, so only non-empty string constants reach the list.
        /// </summary>
        static ClaimResources()
        {
            AllResources = typeof(ClaimResources)
                .GetFields(BindingFlags.Public
                         | BindingFlags.Static
                         | BindingFlags.FlattenHierarchy)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly)
                .Select(x => x.GetRawConstantValue() as string)
                .Where(item => !string.IsNullOrEmpty(item))
                .OrderBy(x => x)
                .ToList();
        }

        /// <summary>
        /// Returns false for null or empty input without searching. Otherwise it does a linear,
        /// case-sensitive search, so "users" is a resource but "Users" is not.
        /// </summary>
        public static bool IsEvdaDorResource(string resource)
        {
            return !string.IsNullOrEmpty(resource) && AllResources.Contains(resource);
        }
    }
}
