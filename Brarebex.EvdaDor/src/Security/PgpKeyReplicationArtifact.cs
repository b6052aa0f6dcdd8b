/*
 * Serializable replication message for one tenant's PGP key in a given store, routed to the
 * gateway and user management roles. It carries an action, an optional id, the footprint and the
 * serialized key halves. `Create` copies both serialized halves from a key. `Remove` builds a
 * delete message without key material.
 */
using System;
using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
	public class PgpKeyReplicationArtifact : TenantBound
	{

		public ReplicationArtifactAction Action { get; }
		public CertificateStoreId StoreId { get; }
		public string Footprint { get; }
		public int? Id { get; }
		public byte[] SerializedPrivateKey { get; }
		public byte[] SerializedPublicKey { get; }

		public PgpKeyReplicationArtifact(ReplicationArtifactAction action, int? id, int tenantId, CertificateStoreId storeId, string footprint, byte[] serializedPrivateKey, byte[] serializedPublicKey) : base(tenantId)
		{
			Id = id;
			StoreId = storeId;
			Footprint = footprint;
			SerializedPrivateKey = serializedPrivateKey;
			SerializedPublicKey = serializedPublicKey;
			Action = action;
		}

		/// <summary>
		/// The id, store and footprint are taken as given; only the key is null-checked before its
		/// serialized halves are copied.
		/// </summary>
		public static PgpKeyReplicationArtifact Create(int? id, int tenantId, CertificateStoreId storeId, string footprint, IPgpKey key)
		{
			if (key == null)
			{
				throw new ArgumentNullException(nameof(key));
			}
			return new PgpKeyReplicationArtifact(ReplicationArtifactAction.Create, id, tenantId, storeId, footprint, key.SerializedPrivateKey, key.SerializedPublicKey);
		}

		public static PgpKeyReplicationArtifact Remove(int? id, int tenantId, CertificateStoreId storeId, string footprint)
		{
			// Both byte arrays are null here, so consumers of a delete action must not expect key
			// data.
			return new PgpKeyReplicationArtifact(ReplicationArtifactAction.Delete, id, tenantId, storeId, footprint, null, null);
		}
	}
}
