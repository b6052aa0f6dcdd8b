/*
 * Names the licensable features and maps some of them to the resources that ClaimsMapper strips
 * from a user's claims when the feature is not licensed. Both collections are built in the static
 * constructor: AllFeatures by reflection over the const strings, and ClaimMap by hand.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Brarebex.EvdaDor.Security.Claims
{
    public static class LicenseFeatures
    {
        public static readonly IReadOnlyCollection<string> AllFeatures;

        public const string Protection = "protection";
        public const string Encryption = "encryption";
        public const string Disclaimer = "disclaimer";
        public const string LargeFile = "largeFile";
        public const string ManagedCertificate = "managedCertificate";
        public const string Sandbox = "sandbox";

        static LicenseFeatures()
        {
            AllFeatures = new HashSet<string>(typeof(LicenseFeatures)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => field.IsLiteral && !field.IsInitOnly)
                .Select(field => field.GetRawConstantValue() as string)
                .Where(claim => claim != null));

            // Only disclaimer, encryption and managedCertificate have entries, so a missing
            // protection, largeFile or sandbox license removes nothing.
            ClaimMap = new ReadOnlyDictionary<string, IReadOnlyCollection<string>>(new Dictionary<string, IReadOnlyCollection<string>>
            {
                { Disclaimer, new HashSet<string> { ClaimResources.DisclaimerRule, ClaimResources.DisclaimerImage, ClaimResources.DisclaimerTemplate } },
                { Encryption, new HashSet<string> { ClaimResources.Certificates } },
                { ManagedCertificate, new HashSet<string> { ClaimResources.ManagedCertificatesValidations } },
            });
        }

        /// <summary>
        /// Case-sensitive membership test against the six feature names.
        /// </summary>
        public static bool IsLicenseFeature(string claimType)
        {
            return AllFeatures.Contains(claimType);
        }

        /// <summary>
        /// Declared after the constructor but assigned inside it, so it is set before any caller
        /// can read it.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, IReadOnlyCollection<string>> ClaimMap;
    }
}
