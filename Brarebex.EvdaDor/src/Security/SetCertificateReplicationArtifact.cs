/*
 * Serializable certificate replication message holding the serialized certificate, its thumbprint,
 * enabled state, private-key flag, secret id, store location and key type. It is marked obsolete
 * as an error, so any code that references it fails to build.
 */
using System;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	[Obsolete("Obsoleted in 14.1", true)]
	public sealed class SetCertificateReplicationArtifact : CertificateReplicationArtifactBase
	{
		/// <summary>
		/// Json.NET uses this constructor on deserialization, matching JSON property names to these
		/// parameter names.
		/// </summary>
		[JsonConstructor]
		public SetCertificateReplicationArtifact(int? id, int tenantId, CertificateStoreId storeId,
			byte[] serializedCertificate, bool hasPrivateKey, CertificateStoreLocation storeLocation, KeyType keyType, int? privateKeySecretId, string thumbprint, bool isEnabled) : base(tenantId, storeId)
		{
			Id = id;
			SerializedCertificate = serializedCertificate;
			HasPrivateKey = hasPrivateKey;
			StoreLocation = storeLocation;
			KeyType = keyType;
			PrivateKeySecretId = privateKeySecretId;
			Thumbprint = thumbprint;
			IsEnabled = isEnabled;
		}

		/// <summary>
		/// `Id` and `StoreLocation` have setters; the other properties are fixed at construction.
		/// </summary>
		public int? Id { get; set; }

		/// <summary>
		/// Gets the thumbprint of the certificate
		/// </summary>
		public string Thumbprint { get; }

		public bool IsEnabled { get; }

		/// <summary>
		/// Gets the serialized form of the certificate.
		/// </summary>
		public byte[] SerializedCertificate { get; }
		
		public bool HasPrivateKey { get; }

		public int? PrivateKeySecretId { get; }

		public CertificateStoreLocation StoreLocation { get; set; }

		public KeyType KeyType { get; }
	}
}
