/*
 * Base for store-held certificates that records the store location and id once, at construction,
 * and leaves the ordering to subclasses.
 */
using System;

namespace Brarebex.EvdaDor.Security
{
	public abstract class CertificateData : IComparable<CertificateData>, IComparable
	{
		public abstract int CompareTo(CertificateData other);

		public int CompareTo(object obj)
		{
			// The non-generic overload passes null for any object that is not a CertificateData.
			return CompareTo(obj as CertificateData);
		}

		public CertificateStoreLocation StoreLocation { get; private set; }
		public CertificateStoreId StoreId { get; private set; }

		protected CertificateData(CertificateStoreLocation storeLocation, CertificateStoreId storeId)
		{
			StoreLocation = storeLocation;
			StoreId = storeId;
		}
	}
}
