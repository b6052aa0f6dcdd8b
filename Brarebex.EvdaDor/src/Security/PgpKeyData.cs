/*
 * Immutable record pairing a PGP key with the store location and store id it belongs to.
 */
using System;

namespace Brarebex.EvdaDor.Security
{
	public sealed class PgpKeyData
	{
		public IPgpKey Key { get; }

		public CertificateStoreLocation StoreLocation { get; }

		public CertificateStoreId StoreId { get; }

		public PgpKeyData(IPgpKey key, CertificateStoreLocation storeLocation, CertificateStoreId storeId)
		{
			// Only the key is null-checked; both store values are kept as passed.
			Key = key ?? throw new ArgumentNullException(nameof(key));
			StoreLocation = storeLocation;

			StoreId = storeId;
		}
	}
}
