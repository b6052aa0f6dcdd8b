/*
 * Value type naming a setup package by a fixed string, with one static instance for each known
 * package. The constructor is private, so the only other value is default(SetupPackageIdentifier),
 * whose Name is null. Equality, hashing, ToString and the implicit string conversion all use Name,
 * compared ordinally and case-sensitively.
 */
using System;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
	[System.Diagnostics.DebuggerDisplay("Package {Name}")]
	public readonly struct SetupPackageIdentifier
	{
		public string Name { get; }

		public static readonly SetupPackageIdentifier WebPortal = new SetupPackageIdentifier("WebPortal");
		public static readonly SetupPackageIdentifier WebPortalV2 = new SetupPackageIdentifier("WebPortalV2");
		public static readonly SetupPackageIdentifier LegacyCoreSetup = new SetupPackageIdentifier("LegacyCoreSetup");
		public static readonly SetupPackageIdentifier LegacyWebPortalSetup = new SetupPackageIdentifier("LegacyWebPortalSetup");

		public static readonly SetupPackageIdentifier CyrenCleanup = new SetupPackageIdentifier("CyrenCleanup");

		/// <summary>
		/// The stored name differs from the field name for some entries; this one is
		/// "WebApp.Hosting". Anything matching by string sees the stored name, not the field name.
		/// </summary>
		public static readonly SetupPackageIdentifier IntranetRoleWebAppHost = new SetupPackageIdentifier("WebApp.Hosting");

		public static readonly SetupPackageIdentifier IntranetRoleWebAppContent = new SetupPackageIdentifier("WebApp.Content");

		public static readonly SetupPackageIdentifier ManagementServices = new SetupPackageIdentifier("ManagementServices");

		public static readonly SetupPackageIdentifier IdentityService = new SetupPackageIdentifier("IdentityService");

		public static readonly SetupPackageIdentifier MessageTrackingService = new SetupPackageIdentifier("MessageTrackingService");

		public static readonly SetupPackageIdentifier CommandCenter = new SetupPackageIdentifier("CommandCenter");

		public static readonly SetupPackageIdentifier CoreAntispamService = new SetupPackageIdentifier("CoreAntispamService");

		public static readonly SetupPackageIdentifier PowerShell = new SetupPackageIdentifier("PowerShell");

		public static readonly SetupPackageIdentifier IntranetRole = new SetupPackageIdentifier("IntranetRole");

		public static readonly SetupPackageIdentifier GatewayRole = new SetupPackageIdentifier("GatewayRole");

		public static readonly SetupPackageIdentifier EdiAtEnergy = new SetupPackageIdentifier("EdiAtEnergy");

		public static readonly SetupPackageIdentifier KeyManagement = new SetupPackageIdentifier("KeyManagement");

		public static readonly SetupPackageIdentifier RecallService = new SetupPackageIdentifier("RecallService");

		public static readonly SetupPackageIdentifier ExchangeConnectorService = new SetupPackageIdentifier("ExchangeConnectorService");

		public static readonly SetupPackageIdentifier ExternalProcessManager = new SetupPackageIdentifier("ExternalProcessManager");

		public static readonly SetupPackageIdentifier MessageTrackingTransportService = new SetupPackageIdentifier("MessageTrackingTransportService");

		public static readonly SetupPackageIdentifier VcRedistX64 = new SetupPackageIdentifier("VC_REDIST_X64");

		private SetupPackageIdentifier(string name)
		{
			// Rejecting null guarantees every constructed identifier has a Name to hash and
			// compare.
			Name = name ?? throw new ArgumentNullException(nameof(name));
		}

		/// <summary>
		/// Lets an identifier be passed wherever a string is expected; the result is Name.
		/// </summary>
		public static implicit operator string(SetupPackageIdentifier i) => i.Name;

		/// <summary>
		/// Case-sensitive ordinal comparison, so an identifier named "webportal" would not equal
		/// WebPortal.
		/// </summary>
		public bool Equals(SetupPackageIdentifier other) => string.Equals(Name, other.Name);

		/// <summary>
		/// Only boxed identifiers can be equal; a string with the same text compares unequal,
		/// because the implicit conversion goes only toward string.
		/// </summary>
		public override bool Equals(object obj) => obj is SetupPackageIdentifier id ? Equals(id) : false;

		public override int GetHashCode() => Name.GetHashCode();

		/// <summary>
		/// Both operators route through Equals, so == and Equals always agree.
		/// </summary>
		public static bool operator ==(SetupPackageIdentifier left, SetupPackageIdentifier right) => left.Equals(right);
		public static bool operator !=(SetupPackageIdentifier left, SetupPackageIdentifier right) => !left.Equals(right);

		public override string ToString() => Name;
	}
}
