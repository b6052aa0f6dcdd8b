using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Licensing
{
	/// <summary>
	///   Contains the artifact for transferring the license in a replication.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal | ReplicationTargetRoles.UserManagementRole, ReplicationPriority = ReplicationPriority.High)]
	[Serializable]
	public sealed class LicenceReplicationArtifact : ReplicationArtifact.Global
	{
		/// <summary>
		///   Creates a new LicenceReplicationArtifact.
		/// </summary>
		public LicenceReplicationArtifact(string licence, long? licenseSignedOn, byte[] licenseSignature)
		{
			// The values are kept as given; the signature array is the caller's array, not a copy.
			Licence = licence;
			// Null means no signing time was supplied.
			LicenseSignedOn = licenseSignedOn;
			LicenseSignature = licenseSignature;
		}

		/// <summary>
		///   The encoded license file.
		/// </summary>
		/// <value>
		///   The encoded license file.
		/// </value>
		public string Licence { get; }

		/// <summary>
		///   The signing time of the license.
		/// </summary>
		/// <value>
		///   The encoded signing time of the license.
		/// </value>
		public long? LicenseSignedOn { get; }

		/// <summary>
		///   The signature of the license.
		/// </summary>
		/// <value>
		///   The signature of the license.
		/// </value>
		public byte[] LicenseSignature { get; }
	}
}
