/*
 * Lists the claim type names used for portal claims. At first use it builds a set of all of them
 * and a smaller set of the two access-level types, read and manage. ClaimsMapper pairs these types
 * with ClaimResources values to form claims.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Brarebex.EvdaDor.Security.Claims
{
    /// <summary>
    /// This class contains all public ClaimType's, implemented in the portal.
    /// It is NOT possible to access ADFS or Azure B2C claims from this class.
    /// </summary>
    public class ClaimTypes
    {
        /// <summary>
        /// Holds the values of all eleven constants, collected by reflection, so any new const
        /// string is added to it automatically.
        /// </summary>
        private static readonly HashSet<string> AllTypes;
        private static readonly HashSet<string> ResourceClaims;

        public const string ResellerId = "resellerId";
        public const string PortalTenantId = "portalTenantId";
        public const string TenantId = "tenantId";
        public const string TenantName = "tenantName";
        public const string TenantDisplayName = "tenantDisplayName";

        public const string Subject = "sub";
        public const string Name = "name";
        public const string IsGlobalAdministrator = "isGlobalAdministrator";
        public const string Manage = "manage";
        public const string Read = "read";
        public const string License = "license";

        static ClaimTypes()
        {
            AllTypes = new HashSet<string>(typeof(ClaimTypes)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.IsLiteral && !field.IsInitOnly)
                .Select(field => field.GetRawConstantValue() as string)
                .Where(claim => claim != null));

            ResourceClaims = new HashSet<string> { Manage, Read };
        }

        /// <summary>
        /// Returns the same set instance on every call, not a copy, so any change a caller makes is
        /// seen by all later callers.
        /// </summary>
        public static HashSet<string> GetAllTypes()
        {
            return AllTypes;
        }

        /// <summary>
        /// True only for "read" and "manage", compared case-sensitively; null gives false.
        /// </summary>
        public static bool IsResourceClaimType(string claimType)
        {
            return ResourceClaims.Contains(claimType);
        }
    }
}
