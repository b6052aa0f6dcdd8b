using System;
using System.Collections.Generic;

using InfiniTec.Collection;
using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// A replication artifact that stores information about the certificate enrollment configuration
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
	public class CertificateEnrollmentConfigurationReplicationArtifact : ReplicationArtifact.Global
	{
		/// <summary>
		/// Marks if decypted mails should be dumped to disk.
		/// </summary>
		public bool DumpDecryptedContentToDisk { get; }

		/// <summary>
		/// All configured certificate enrollments
		/// </summary>
		public IEnumerable<CertificateEnrollmentProviderConfiguration> Providers { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="CertificateEnrollmentConfigurationReplicationArtifact"/> type.
		/// </summary>
		/// <param name="providers">Certificate enrollments to replicate.</param>
		/// <param name="dumpDecryptedContentToDisk">Marks if decrypted content should be dumped to disk.</param>
		public CertificateEnrollmentConfigurationReplicationArtifact(IEnumerable<CertificateEnrollmentProviderConfiguration> providers, bool dumpDecryptedContentToDisk)
		{
			// The flag is replicated to the gateway and user management roles with the provider
			// list.
			DumpDecryptedContentToDisk = dumpDecryptedContentToDisk;
			// The providers are materialized when required so that a lazy query is not evaluated
			// again on each read or after replication.
			Providers = providers.MaterializeIfRequired();
		}
	}
}
