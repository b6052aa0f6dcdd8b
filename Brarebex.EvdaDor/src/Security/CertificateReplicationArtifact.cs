/*
 * Serializable replication message describing one certificate change for a tenant. A Create
 * carries the certificate bytes and key details; a Delete is identified by thumbprint and store.
 * The attribute targets gateway and user-management roles. The two static factories fix the
 * action, and Remove fills every payload field with an empty value.
 */
using System;

using JetBrains.Annotations;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Security
{
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    public sealed class CertificateReplicationArtifact : ReplicationArtifact.TenantBound
    {
        public ReplicationArtifactAction Action { get; }

        public CertificateStoreId StoreId { get; }

        public string Thumbprint { get; }

        /// <summary>
        /// Id and StoreLocation are the only properties with setters; every other property is fixed
        /// by the constructor.
        /// </summary>
        public int? Id { get; set; }

        public bool IsEnabled { get; }

        /// <summary>
        /// Null on artifacts built by Remove, as the CanBeNull parameter allows.
        /// </summary>
        public byte[] SerializedCertificate { get; }

        public bool HasPrivateKey { get; }

        public int? PrivateKeySecretId { get; }

        public CertificateStoreLocation StoreLocation { get; set; }

        public KeyType KeyType { get; }
        public CertificateReplicationArtifact(
            ReplicationArtifactAction action,
            int? id,
            int tenantId,
            CertificateStoreId storeId,
            [CanBeNull] byte[] serializedCertificate,
            bool hasPrivateKey,
            CertificateStoreLocation storeLocation,
            KeyType keyType,
            int? privateKeySecretId,
            string thumbprint, bool isEnabled)
            : base(tenantId)
        {
            Action = action;
            Id = id;
            StoreId = storeId;
            SerializedCertificate = serializedCertificate;
            HasPrivateKey = hasPrivateKey;
            StoreLocation = storeLocation;
            KeyType = keyType;
            PrivateKeySecretId = privateKeySecretId;
            Thumbprint = thumbprint;
            IsEnabled = isEnabled;
        }

        /// <summary>
        /// Builds a Delete artifact: no certificate bytes, no private key, location None, key type
        /// None, no secret id, and disabled. Only the id, tenant, thumbprint and store identify the
        /// target.
        /// </summary>
        public static CertificateReplicationArtifact Remove(int? id, int tenantId, string thumbprint, CertificateStoreId storeId)
        {
            return new CertificateReplicationArtifact(ReplicationArtifactAction.Delete, id, tenantId, storeId, null,
                                                              false, CertificateStoreLocation.None, KeyType.None,
                                                              null, thumbprint, false);
        }

        /// <summary>
        /// Passes every argument straight through with the Create action. Unlike Remove, it
        /// defaults no field.
        /// </summary>
        public static CertificateReplicationArtifact Create(
            int? id,
            int tenantId,
            CertificateStoreId storeId,
            byte[] serializedCertificate,

            bool hasPrivateKey,
            CertificateStoreLocation storeLocation,
            KeyType keyType,
            int? privateKeySecretId,
            string thumbprint, bool isEnabled)
        {
            return new CertificateReplicationArtifact(ReplicationArtifactAction.Create, id, tenantId, storeId,
                                                      serializedCertificate, hasPrivateKey, storeLocation, keyType, privateKeySecretId, thumbprint, isEnabled);
        }
    }
}
