/*
 * Carries one PGP key pair as a replication artifact: the serialized private and public key bytes,
 * an optional id, and the tenant and store that go to the base class. The first constructor
 * unpacks an IPgpKey into the byte-array constructor.
 */
using System;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	[Obsolete("Obsoleted in 14.1", true)]
	public class SetPgpKeyReplicationArtifact : CertificateReplicationArtifactBase
	{
		public SetPgpKeyReplicationArtifact(int? id, int tenantId, CertificateStoreId storeId, IPgpKey key)
			: this(id, tenantId, storeId, key.SerializedPrivateKey, key.SerializedPublicKey)
		{
		}

		/// <summary>
		/// Json.NET calls this constructor when reading, because the properties are get-only; it
		/// matches the parameters to the properties by name.
		/// </summary>
		[JsonConstructor]
		public SetPgpKeyReplicationArtifact(int? id, int tenantId, CertificateStoreId storeId, byte[] serializedPrivateKey, byte[] serializedPublicKey) : base(tenantId, storeId)
		{
			Id = id;
			SerializedPrivateKey = serializedPrivateKey;
			SerializedPublicKey = serializedPublicKey;
		}

		public int? Id { get; }

		public byte[] SerializedPrivateKey { get; }

		public byte[] SerializedPublicKey { get; }
	}
}
