/*
 * Obsolete-as-error PGP key update message that forwards to its base, either from a key or from
 * raw serialized key halves.
 */
using System;
using Newtonsoft.Json;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	[Obsolete("Obsoleted in 14.1", true)]
	public class UpdatePgpKeyReplicationArtifact : SetPgpKeyReplicationArtifact
	{
		public UpdatePgpKeyReplicationArtifact(int? id, IPgpKey key, CertificateStoreId storeId, int tenantId) : base(id, tenantId, storeId,  key)
		{ }

		/// <summary>
		/// Json.NET uses this constructor; it reorders `storeId` and `tenantId` to match the base
		/// constructor.
		/// </summary>
		[JsonConstructor]
		public UpdatePgpKeyReplicationArtifact(int? id, CertificateStoreId storeId, int tenantId, byte[] serializedPrivateKey, byte[] serializedPublicKey) : base(id, tenantId, storeId, serializedPrivateKey, serializedPublicKey)
		{

		}
	}
}
