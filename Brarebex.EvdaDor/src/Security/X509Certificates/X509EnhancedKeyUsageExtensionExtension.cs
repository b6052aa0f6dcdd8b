using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Provides extensions to the <see cref="X509EnhancedKeyUsageExtension"/> class.
	/// </summary>
	public static class X509EnhancedKeyUsageExtensionExtension
	{
		/// <summary>
		/// Determines whether all of the specified extended usage values are assigned to this certificate.
		/// </summary>
		/// <param name="extension">
		/// The assigned extended key usages.
		/// </param>
		/// <param name="requiredExtendedKeyUsages">
		/// The extendend key usages to test for.
		/// </param>
		/// <returns>
		/// <c>true</c> if the any key usage or all of the required extended key usages have been assigned; otherwise, <c>false</c>.
		/// </returns>
		public static bool HasAll([CanBeNull] this X509EnhancedKeyUsageExtension extension, [CanBeNull] IEnumerable<Oid> requiredExtendedKeyUsages)
		{
			// A missing extension places no restriction on key usage. Despite the CanBeNull
			// annotation, a null required list throws here.
			if (extension == null)
			{
				return true;
			}

			var extendedKeyUsages = new HashSet<string>(extension.EnhancedKeyUsages.Cast<Oid>().Select(oid => oid.Value));
			// An empty required list gives true, because All over nothing is true.
			var hasAllRequiredUsages = requiredExtendedKeyUsages.Select(oid => oid.Value).All(extendedKeyUsages.Contains);

			// The any-key-usage OID satisfies every requirement regardless of the requested list.
			return extendedKeyUsages.Contains(ExtendedKeyUsages.AnyKeyUsage.Value) || hasAllRequiredUsages;
		}

		/// <summary>
		/// Determines whether any of the specified extended usage values are assigned to this certificate.
		/// </summary>
		/// <param name="extension">
		/// The assigned extended key usages.
		/// </param>
		/// <param name="requiredExtendedKeyUsages">
		/// The extendend key usages to test for.
		/// </param>
		/// <returns>
		/// <c>true</c> if the any key usage or any of the required extended key usages have been assigned; otherwise, <c>false</c>.
		/// </returns>
		public static bool HasAny([CanBeNull] this X509EnhancedKeyUsageExtension extension, [CanBeNull] IEnumerable<Oid> requiredExtendedKeyUsages)
		{
			// A missing extension places no restriction on key usage.
			if (extension == null)
			{
				return true;
			}

			var extendedKeyUsages = new HashSet<string>(extension.EnhancedKeyUsages.Cast<Oid>().Select(oid => oid.Value));
			// An empty required list gives false, because Any over nothing is false; only the
			// any-key-usage OID can still make the result true.
			var hasAnyRequiredUsage = requiredExtendedKeyUsages.Select(oid => oid.Value).Any(extendedKeyUsages.Contains);

			return extendedKeyUsages.Contains(ExtendedKeyUsages.AnyKeyUsage.Value) || hasAnyRequiredUsage;
		}
	}
}
