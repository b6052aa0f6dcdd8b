/*
 * Maps each EncryptionAlgorithm value to its OID and to a matching identifier object. Any value
 * that neither switch lists throws NotSupportedException, so a new enum member has to be added to
 * both switches.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys {
	public static class EncryptionAlgorithmExtension {

		/// <summary>
		/// The DES, TripleDES and RC2 OIDs come from the CryptoConfig name mapping, while AES and
		/// AES-GCM use the Oids constants. All three RC2 sizes map to the same OID, so the OID
		/// alone does not tell them apart.
		/// </summary>
		public static OidSlim ToOid(this EncryptionAlgorithm algorithm) =>
			algorithm switch {
				EncryptionAlgorithm.TripleDes => new OidSlim(CryptoConfig.MapNameToOID("TripleDES")),
				EncryptionAlgorithm.RC2_40 => new OidSlim(CryptoConfig.MapNameToOID("RC2")),
				EncryptionAlgorithm.RC2_64 => new OidSlim(CryptoConfig.MapNameToOID("RC2")),
				EncryptionAlgorithm.RC2_128 => new OidSlim(CryptoConfig.MapNameToOID("RC2")),
				EncryptionAlgorithm.Aes128 => Oids.Algorithms.Aes128,
				EncryptionAlgorithm.Aes192 => Oids.Algorithms.Aes192,
				EncryptionAlgorithm.Aes256 => Oids.Algorithms.Aes256,
				EncryptionAlgorithm.Aes128Gcm => Oids.Algorithms.Aes128Gcm,
				EncryptionAlgorithm.Aes256Gcm => Oids.Algorithms.Aes256Gcm,
				EncryptionAlgorithm.Des => new OidSlim(CryptoConfig.MapNameToOID("DES")),
				_ => throw new NotSupportedException($"EncryptionAlgorithm '{algorithm}' is not supported.")
			};

		public static EncryptionIdentifier ToAsn1AlgorithmIdentifier(this EncryptionAlgorithm algorithm) =>
			algorithm switch {
				EncryptionAlgorithm.TripleDes => new TripleDesEncryptionIdentifier(),
				EncryptionAlgorithm.RC2_40 => new Rc2EncryptionIdentifier(40),
				EncryptionAlgorithm.RC2_64 => new Rc2EncryptionIdentifier(64),
				EncryptionAlgorithm.RC2_128 => new Rc2EncryptionIdentifier(128),
				EncryptionAlgorithm.Aes128 => new Aes128EncryptionIdentifier(),
				EncryptionAlgorithm.Aes128Gcm => new Aes128GcmEncryptionIdentifier(),
				EncryptionAlgorithm.Aes192 => new Aes192EncryptionIdentifier(),
				EncryptionAlgorithm.Aes256 => new Aes256EncryptionIdentifier(),
				EncryptionAlgorithm.Aes256Gcm => new Aes256GcmEncryptionIdentifier(),
				EncryptionAlgorithm.Des => new DesEncryptionIdentifier(),
				_ => throw new NotSupportedException($"EncryptionAlgorithm '{algorithm}' is not supported.")
			};
	}
}
