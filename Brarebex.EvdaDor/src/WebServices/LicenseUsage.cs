/*
 * Carries license consumption figures as serializable integer counts plus one flag for hardware
 * security module use. The constructor sets every property, and the properties also stay publicly
 * settable.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Brarebex.EvdaDor.WebServices
{
#pragma warning disable 1591
	[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Consistency with other license data")]
	[Serializable]
	public class LicenseUsage
	{
		public int ProtectionUsers { get; set; }

		public int EncryptionUsers { get; set; }

		public int DisclaimerUsers { get; set; }

		public int LargeFilesUsers { get; set; }

		public int NumberOfSandboxUploads { get; set; }

		public int NumberOfGatewayRoles { get; set; }

		public int NumberOfDeMailDomains { get; set; }

		public int EdiAtEnergyCorporateAccounts { get; set; }

		public bool HardwareSecurityModule { get; set; }

		/// <summary>
		/// Arguments follow the order in which the properties are declared, so positional callers
		/// must keep that order. No count is range-checked, so negative or zero values are stored
		/// unchanged.
		/// </summary>
		public LicenseUsage(int protectionUsers,
			int encryptionUsers, int disclaimerUsers,
			int largeFilesUsers, int numberOfSandboxUploads,
			int numberOfGatewayRoles, int numberOfDeMailDomains,
			int ediAtEnergyCorporateAccounts, bool hardwareSecurityModule)
		{
			ProtectionUsers = protectionUsers;
			EncryptionUsers = encryptionUsers;
			DisclaimerUsers = disclaimerUsers;
			LargeFilesUsers = largeFilesUsers;
			NumberOfSandboxUploads = numberOfSandboxUploads;
			NumberOfGatewayRoles = numberOfGatewayRoles;
			NumberOfDeMailDomains = numberOfDeMailDomains;
			EdiAtEnergyCorporateAccounts = ediAtEnergyCorporateAccounts;
			HardwareSecurityModule = hardwareSecurityModule;
		}
	}
#pragma warning restore 1591
}
