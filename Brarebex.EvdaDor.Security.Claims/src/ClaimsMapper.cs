/*
 * Turns a user's roles, licensed features and global-administrator flag into the set of claims the
 * portal checks; most claims pair an access level, read or manage, with a resource name.
 * MapClaimsCore starts from a fixed baseline and adds one block per role held; a global
 * administrator receives every block. It then adds environment-specific claims and, last, strips
 * resources whose license feature is missing. MapClaims adds one license claim per feature on top,
 * and GetAllClaims requests every non-global role and every feature. The set uses ClaimComparer,
 * so a claim listed in several blocks is kept only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace Brarebex.EvdaDor.Security.Claims
{
    public static class ClaimsMapper
    {
        /// <summary>
        /// Every Role value except None and GlobalAdministrator, read once from the enum. With the
        /// current enum these are the configuration, identity, monitoring and disclaimer roles, and
        /// any new Role member is included automatically.
        /// </summary>
        private static readonly List<Role> AllNonGlobalAdminRoles = Enum.GetValues(typeof(Role))
            .Cast<Role>()
            .Where(r => r != Role.None && r != Role.GlobalAdministrator)
            .ToList();

        /// <summary>
        /// Passes no global-administrator flag and asks for no role claims. Because every feature
        /// is treated as licensed, the removal step strips nothing. Unlike MapClaims it adds no
        /// license-type claims, and the environment-dependent claims still follow the environment
        /// it is given.
        /// </summary>
        public static HashSet<Claim> GetAllClaims(EvdaDorEnvironment environment)
        {
            return MapClaimsCore(AllNonGlobalAdminRoles, LicenseFeatures.AllFeatures, false, false, environment);
        }

        /// <summary>
        /// Throws ArgumentException, through MapClaimsCore, when environment is None. The license
        /// claims are added after MapClaimsCore has run its removal loop, so they are never
        /// stripped. For example, features = {"disclaimer"} adds one claim with type "license" and
        /// value "disclaimer".
        /// </summary>
        public static HashSet<Claim> MapClaims(IReadOnlyCollection<Role> roles, IReadOnlyCollection<string> features, bool isGlobalAdministrator, bool includeRoles, EvdaDorEnvironment environment)
        {
            var claims = MapClaimsCore(roles, features, isGlobalAdministrator, includeRoles, environment);
            claims.UnionWith(features.Select(feature => new Claim(ClaimTypes.License, feature)));
            return claims;
        }

        /// <summary>
        /// The order of steps matters: every block is added first and the license filter runs last,
        /// so it can remove a resource no matter how many role blocks granted it.
        /// </summary>
        private static HashSet<Claim> MapClaimsCore(IReadOnlyCollection<Role> roles, IReadOnlyCollection<string> features, bool isGlobalAdministrator, bool includeRoles, EvdaDorEnvironment environment)
        {
            // Rejects None before any claims are built; any other value, including a combination
            // of flags, is accepted.
            if (environment == EvdaDorEnvironment.None) { throw new ArgumentException("Environment cannot be None.", nameof(environment)); }

            // Granted to every caller, even one with no roles: read and manage on the caller's own
            // profile, plus read on product info, roles, role names, theme and tenant information.
            var claims = new HashSet<Claim>(ClaimComparer.Instance)
            {
                new Claim(ClaimTypes.Read, ClaimResources.Profile),
                new Claim(ClaimTypes.Manage, ClaimResources.Profile),
                new Claim(ClaimTypes.Read, ClaimResources.ProductInfo),
                new Claim(ClaimTypes.Read, ClaimResources.Roles),
                new Claim(ClaimTypes.Read, ClaimResources.RoleNames),
                new Claim(ClaimTypes.Read, ClaimResources.Theme),
                new Claim(ClaimTypes.Read, ClaimResources.TenantInformation),
            };

            // Only this flag makes a caller a global administrator; a Role.GlobalAdministrator
            // entry in roles grants nothing on its own.
            if (isGlobalAdministrator)
            {
                // Carries an empty value, so the claim type alone marks the holder.
                claims.Add(new Claim(ClaimTypes.IsGlobalAdministrator, string.Empty));

                // HasFlag checks that every bit of OnPremise (1) is set. It holds for OnPremise
                // and for Admin (3 = 1 | 2), but not for Cloud (2).
                if (environment.HasFlag(EvdaDorEnvironment.OnPremise))
                {
                    // The literal "roleAssignments" equals ClaimResources.RoleAssignments. The
                    // configuration block below, which a global administrator always enters,
                    // grants the same two claims, and the set keeps one copy.
                    claims.UnionWith(new[]
                    {
                        new Claim(ClaimTypes.Read, "roleAssignments"),
                        new Claim(ClaimTypes.Manage, "roleAssignments"),
                    });
                }

                // Read on global feature usage is granted only here, never through a role.
                claims.Add(new Claim(ClaimTypes.Read, ClaimResources.GlobalFeatureUsage));
            }

            // Each role block below runs for its own role or for any global administrator, so a
            // global administrator collects the union of all four blocks.
            if (isGlobalAdministrator || roles.Contains(Role.DisclaimerAdministrator))
            {
                // Every role block grants read on app modules. Disclaimer administrators also get
                // read on groups, servers, license and tenants, next to full control of the three
                // disclaimer resources, which the final filter removes when disclaimer is not
                // licensed.
                claims.UnionWith(new[]
                {
                    new Claim(ClaimTypes.Read, ClaimResources.AppModules),
                    new Claim(ClaimTypes.Read, ClaimResources.DisclaimerRule),
                    new Claim(ClaimTypes.Manage, ClaimResources.DisclaimerRule),
                    new Claim(ClaimTypes.Read, ClaimResources.DisclaimerTemplate),
                    new Claim(ClaimTypes.Manage, ClaimResources.DisclaimerTemplate),
                    new Claim(ClaimTypes.Read, ClaimResources.DisclaimerImage),
                    new Claim(ClaimTypes.Manage, ClaimResources.DisclaimerImage),
                    new Claim(ClaimTypes.Read, ClaimResources.CustomUserFields),
                    new Claim(ClaimTypes.Read, ClaimResources.Groups),
                    new Claim(ClaimTypes.Read, ClaimResources.Servers),
                    new Claim(ClaimTypes.Read, ClaimResources.License),
                    new Claim(ClaimTypes.Read, ClaimResources.Tenant),
                });

                // With includeRoles set, a standard role claim named after the enum member is also
                // added. A global administrator then gets all four role claims, but none named
                // GlobalAdministrator.
                if (includeRoles)
                {
                    claims.Add(new Claim(System.Security.Claims.ClaimTypes.Role, Role.DisclaimerAdministrator.ToString()));
                }
            }

            if (isGlobalAdministrator || roles.Contains(Role.ConfigurationAdministrator))
            {
                // Of the role blocks, only this one grants manage on tenants, license and role
                // assignments. Its certificates claims are still removed at the end when
                // encryption is not licensed.
                claims.UnionWith(new[]
                {
                    new Claim(ClaimTypes.Read, ClaimResources.AppModules),
                    new Claim(ClaimTypes.Manage, ClaimResources.Configuration),
                    new Claim(ClaimTypes.Read, ClaimResources.Configuration),
                    new Claim(ClaimTypes.Manage, ClaimResources.CorporateEmailServer),
                    new Claim(ClaimTypes.Read, ClaimResources.CorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.InboundSendConnectors),
                    new Claim(ClaimTypes.Read, ClaimResources.InboundSendConnectors),
                    new Claim(ClaimTypes.Manage, ClaimResources.OutboundSendConnectors),
                    new Claim(ClaimTypes.Read, ClaimResources.OutboundSendConnectors),
                    new Claim(ClaimTypes.Manage, ClaimResources.InboundSendConnectorAssociations),
                    new Claim(ClaimTypes.Read, ClaimResources.InboundSendConnectorAssociations),
                    new Claim(ClaimTypes.Manage, ClaimResources.OutboundSendConnectorAssociations),
                    new Claim(ClaimTypes.Read, ClaimResources.OutboundSendConnectorAssociations),
                    new Claim(ClaimTypes.Manage, ClaimResources.InsecureInboundSendConnectors),
                    new Claim(ClaimTypes.Manage, ClaimResources.CustomOffice365InboundIdentity),
                    new Claim(ClaimTypes.Manage, ClaimResources.CorsPolicy),
                    new Claim(ClaimTypes.Read, ClaimResources.CorsPolicy),
                    new Claim(ClaimTypes.Manage, ClaimResources.Tenant),
                    new Claim(ClaimTypes.Read, ClaimResources.Tenant),
                    new Claim(ClaimTypes.Read, ClaimResources.Environment),
                    new Claim(ClaimTypes.Manage, ClaimResources.Services),
                    new Claim(ClaimTypes.Read, ClaimResources.Issues),
                    new Claim(ClaimTypes.Manage, ClaimResources.Logging),
                    new Claim(ClaimTypes.Read, ClaimResources.BlockedIPAddresses),
                    new Claim(ClaimTypes.Manage, ClaimResources.BlockedIPAddresses),
                    new Claim(ClaimTypes.Manage, ClaimResources.TrustManagement),
                    new Claim(ClaimTypes.Read, ClaimResources.Groups),
                    new Claim(ClaimTypes.Read, ClaimResources.LocalDeliveryConfiguration),
                    new Claim(ClaimTypes.Read, ClaimResources.DnsConfiguration),
                    new Claim(ClaimTypes.Manage, ClaimResources.DnsConfiguration),
                    new Claim(ClaimTypes.Manage, ClaimResources.UrlSafeguard),
                    new Claim(ClaimTypes.Read, ClaimResources.UrlSafeguard),
                    new Claim(ClaimTypes.Manage, ClaimResources.IPAddressCorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.Office365CorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.EmailAddressCorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.UsernameAndPasswordAuthenticatedCorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.TlsAuthenticatedCorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.SpfCorporateEmailServer),
                    new Claim(ClaimTypes.Manage, ClaimResources.UnrestrictedCorporateEmailServer),
                    new Claim(ClaimTypes.Read, ClaimResources.License),
                    new Claim(ClaimTypes.Manage, ClaimResources.License),
                    new Claim(ClaimTypes.Read, ClaimResources.LicenseUsage),
                    new Claim(ClaimTypes.Manage, ClaimResources.Office365TenantValidation),
                    new Claim(ClaimTypes.Read, ClaimResources.AdvancedSettings),
                    new Claim(ClaimTypes.Manage, ClaimResources.AdvancedSettings),
                    new Claim(ClaimTypes.Read, ClaimResources.GlobalOffice365AutomaticUserImportCredential),
                    new Claim(ClaimTypes.Manage, ClaimResources.GlobalOffice365AutomaticUserImportCredential),
                    new Claim(ClaimTypes.Read, ClaimResources.AuditLog),
                    new Claim(ClaimTypes.Manage, ClaimResources.AuditLog),
                    new Claim(ClaimTypes.Read, ClaimResources.ManagedRules),
                    new Claim(ClaimTypes.Manage, ClaimResources.ManagedRules),
                    new Claim(ClaimTypes.Read, ClaimResources.ManagedRuleEmailRestriction),
                    new Claim(ClaimTypes.Manage, ClaimResources.ManagedRuleEmailRestriction),
                    new Claim(ClaimTypes.Read, ClaimResources.Rules),
                    new Claim(ClaimTypes.Manage, ClaimResources.Rules),
                    new Claim(ClaimTypes.Manage, ClaimResources.ContentFiltering),
                    new Claim(ClaimTypes.Read, ClaimResources.ContentFiltering),
                    new Claim(ClaimTypes.Manage, ClaimResources.Theme),
                    new Claim(ClaimTypes.Read, ClaimResources.AuthenticatedReceivedChainSettings),
                    new Claim(ClaimTypes.Manage, ClaimResources.AuthenticatedReceivedChainSettings),
                    new Claim(ClaimTypes.Read, ClaimResources.Secrets),
                    new Claim(ClaimTypes.Manage, ClaimResources.Secrets),
                    new Claim(ClaimTypes.Read, ClaimResources.Limits),
                    new Claim(ClaimTypes.Manage, ClaimResources.Limits),
                    new Claim(ClaimTypes.Read, ClaimResources.Certificates),
                    new Claim(ClaimTypes.Manage, ClaimResources.Certificates),
                    new Claim(ClaimTypes.Read, ClaimResources.RoleAssignments),
                    new Claim(ClaimTypes.Manage, ClaimResources.RoleAssignments),
                    new Claim(ClaimTypes.Read, ClaimResources.DefaultPartnerSettings),
                    new Claim(ClaimTypes.Manage, ClaimResources.DefaultPartnerSettings),
                    new Claim(ClaimTypes.Read, ClaimResources.DefaultPartnerSettingsForNewTenants),
                    new Claim(ClaimTypes.Manage, ClaimResources.DefaultPartnerSettingsForNewTenants),
                    new Claim(ClaimTypes.Read, ClaimResources.Partners),
                    new Claim(ClaimTypes.Manage, ClaimResources.Partners),
                    new Claim(ClaimTypes.Read, ClaimResources.DefaultDomainSetting),
                    new Claim(ClaimTypes.Manage, ClaimResources.DefaultDomainSetting),
                    new Claim(ClaimTypes.Read, ClaimResources.WebPortalSettings),
                    new Claim(ClaimTypes.Manage, ClaimResources.WebPortalSettings),
                });

                if (includeRoles)
                {
                    claims.Add(new Claim(System.Security.Claims.ClaimTypes.Role, Role.ConfigurationAdministrator.ToString()));
                }
            }

            if (isGlobalAdministrator || roles.Contains(Role.IdentityAdministrator))
            {
                // Of the role blocks, only this one grants manage on users, owned domains, DKIM
                // keys, automatic user imports and default user settings. Its certificate and
                // managed-certificate-validation claims may be removed again by the final license
                // filter.
                claims.UnionWith(new[]
                {
                    new Claim(ClaimTypes.Read, ClaimResources.AppModules),
                    new Claim(ClaimTypes.Read, ClaimResources.PeopleAndIdentities),
                    new Claim(ClaimTypes.Manage, ClaimResources.PeopleAndIdentities),
                    new Claim(ClaimTypes.Read, ClaimResources.Environment),
                    new Claim(ClaimTypes.Read, ClaimResources.Issues),
                    new Claim(ClaimTypes.Manage, ClaimResources.Logging),
                    new Claim(ClaimTypes.Manage, ClaimResources.CustomUserFields),
                    new Claim(ClaimTypes.Read, ClaimResources.CustomUserFields),
                    new Claim(ClaimTypes.Read, ClaimResources.RequiredDnsEntries),
                    new Claim(ClaimTypes.Read, ClaimResources.Groups),
                    new Claim(ClaimTypes.Read, ClaimResources.LocalDeliveryConfiguration),
                    new Claim(ClaimTypes.Read, ClaimResources.DkimKeys),
                    new Claim(ClaimTypes.Manage, ClaimResources.DkimKeys),
                    new Claim(ClaimTypes.Manage, ClaimResources.AutomaticUserImports),
                    new Claim(ClaimTypes.Read, ClaimResources.AutomaticUserImports),
                    new Claim(ClaimTypes.Read, ClaimResources.Users),
                    new Claim(ClaimTypes.Manage, ClaimResources.Users),
                    new Claim(ClaimTypes.Read, ClaimResources.OwnedDomains),
                    new Claim(ClaimTypes.Manage, ClaimResources.OwnedDomains),
                    new Claim(ClaimTypes.Manage, ClaimResources.UnverifiedCorporateDomains),
                    new Claim(ClaimTypes.Manage, ClaimResources.UserThrottlingPolicy),
                    new Claim(ClaimTypes.Read, ClaimResources.License),
                    new Claim(ClaimTypes.Manage, ClaimResources.Office365TenantValidation),
                    new Claim(ClaimTypes.Read, ClaimResources.GlobalOffice365AutomaticUserImportCredential),
                    new Claim(ClaimTypes.Manage, ClaimResources.Office365AutomaticImportWithOwnClientId),
                    new Claim(ClaimTypes.Manage, ClaimResources.SelectAnyContentFilterSet),
                    new Claim(ClaimTypes.Read, ClaimResources.DefaultUserSettings),
                    new Claim(ClaimTypes.Manage, ClaimResources.DefaultUserSettings),
                    new Claim(ClaimTypes.Read, ClaimResources.DefaultUserSettingsForNewTenants),
                    new Claim(ClaimTypes.Manage, ClaimResources.DefaultUserSettingsForNewTenants),
                    new Claim(ClaimTypes.Read, ClaimResources.Secrets),
                    new Claim(ClaimTypes.Manage, ClaimResources.Secrets),
                    new Claim(ClaimTypes.Manage, ClaimResources.EnrollmentProvider),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProvider),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderDetails),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderDfn),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderDtrust),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderGlobalSign),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderPgp),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderSslPlus),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderWindowsAcme),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderWindowsCA),
                    new Claim(ClaimTypes.Read, ClaimResources.EnrollmentProviderSwissSign),
                    new Claim(ClaimTypes.Read, ClaimResources.Certificates),
                    new Claim(ClaimTypes.Manage, ClaimResources.Certificates),
                    new Claim(ClaimTypes.Read, ClaimResources.ManagedCertificatesValidations),
                    new Claim(ClaimTypes.Manage, ClaimResources.ManagedCertificatesValidations),
                    new Claim(ClaimTypes.Read, ClaimResources.Tenant),
                });

                // Cloud is bit 2, so this applies to Cloud and to Admin (3) but not to OnPremise
                // (1). Reseller and permissions claims are granted nowhere else.
                if (environment.HasFlag(EvdaDorEnvironment.Cloud))
                {
                    claims.UnionWith(new[]
                    {
                        new Claim(ClaimTypes.Read, ClaimResources.Reseller),
                        new Claim(ClaimTypes.Manage, ClaimResources.Reseller),
                        new Claim(ClaimTypes.Read, ClaimResources.Permissions),
                        new Claim(ClaimTypes.Manage, ClaimResources.Permissions)
                    });
                }

                if (includeRoles)
                {
                    claims.Add(new Claim(System.Security.Claims.ClaimTypes.Role, Role.IdentityAdministrator.ToString()));
                }
            }

            // Of the role blocks, only this one grants message tracking, server performance, event
            // log, SMTP logging, flow guard, monitoring, and large-file download and approval.
            if (isGlobalAdministrator || roles.Contains(Role.MonitoringAdministrator))
            {
                claims.UnionWith(new[]
                {
                    new Claim(ClaimTypes.Read, ClaimResources.AppModules),
                    new Claim(ClaimTypes.Read, ClaimResources.Monitoring),
                    new Claim(ClaimTypes.Manage, ClaimResources.Monitoring),
                    new Claim(ClaimTypes.Read, ClaimResources.EmailsOnHold),
                    new Claim(ClaimTypes.Manage, ClaimResources.EmailsOnHold),
                    new Claim(ClaimTypes.Read, ClaimResources.Environment),
                    new Claim(ClaimTypes.Manage, ClaimResources.Services),
                    new Claim(ClaimTypes.Read, ClaimResources.Issues),
                    new Claim(ClaimTypes.Read, ClaimResources.ServerPerformance),
                    new Claim(ClaimTypes.Read, ClaimResources.EventLog),
                    new Claim(ClaimTypes.Manage, ClaimResources.Logging),
                    new Claim(ClaimTypes.Read, ClaimResources.MessageTracking),
                    new Claim(ClaimTypes.Manage, ClaimResources.BlockedIPAddresses),
                    new Claim(ClaimTypes.Read, ClaimResources.CustomUserFields),
                    new Claim(ClaimTypes.Read, ClaimResources.RequiredDnsEntries),
                    new Claim(ClaimTypes.Read, ClaimResources.SmtpLogging),
                    new Claim(ClaimTypes.Manage, ClaimResources.SmtpLogging),
                    new Claim(ClaimTypes.Read, ClaimResources.FlowGuard),
                    new Claim(ClaimTypes.Read, ClaimResources.License),
                    new Claim(ClaimTypes.Read, ClaimResources.LicenseUsage),
                    new Claim(ClaimTypes.Read, ClaimResources.EmailsOnHold),
                    new Claim(ClaimTypes.Manage, ClaimResources.EmailsOnHold),
                    new Claim(ClaimTypes.Manage, ClaimResources.LargeFilesDownload),
                    new Claim(ClaimTypes.Manage, ClaimResources.LargeFilesApproval),
                    new Claim(ClaimTypes.Read, ClaimResources.Tenant),
                });

                if (includeRoles)
                {
                    claims.Add(new Claim(System.Security.Claims.ClaimTypes.Role, Role.MonitoringAdministrator.ToString()));
                }
            }

            // HasFlag(Admin) needs both bits of 3, so it holds for Admin but not for OnPremise or
            // Cloud alone. These claims are granted whatever the roles, even to a caller with
            // none.
            if (environment.HasFlag(EvdaDorEnvironment.Admin))
            {
                claims.UnionWith(new[]
                {
                    new Claim(ClaimTypes.Read, ClaimResources.Ec2Instance),
                    new Claim(ClaimTypes.Manage, ClaimResources.Ec2Instance),
                    new Claim(ClaimTypes.Manage, ClaimResources.Ec2User),
                    new Claim(ClaimTypes.Read, ClaimResources.LoginLog)
                });
            }

            // Runs after every grant, so the filter sees the whole set. For each mapped feature
            // the caller lacks, any claim whose value is one of that feature's resources is
            // removed. Example: features = {"encryption"} keeps certificates but removes read and
            // manage on the three disclaimer resources and on managedCertificatesValidations.
            foreach (var licensePair in LicenseFeatures.ClaimMap)
            {
                var feature = licensePair.Key;
                // A licensed feature keeps its resources; features with no ClaimMap entry are
                // never checked here.
                if (features.Contains(feature)) { continue; }

                var resources = licensePair.Value;
                // Matches on Value only, so read and manage claims for a resource are removed
                // together, whatever their type.
                claims.RemoveWhere(c => resources.Contains(c.Value));
            }

            return claims;
        }
    }
}
