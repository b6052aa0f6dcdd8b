/*
 * Wraps a non-null X509Certificate2 together with its store location and id. Entries are ordered
 * by subject display name, ignoring case.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
	public sealed class X509CertificateData : CertificateData
	{
		public X509Certificate2 Certificate { get; }

		public X509CertificateData(X509Certificate2 certificate, CertificateStoreLocation storeLocation, CertificateStoreId storeId)
			: base(storeLocation, storeId)
		{
			Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
		}

		public override int CompareTo(CertificateData other)
		{
			// Null or any non-X509 entry counts as smaller, so this entry sorts after it.
			if (!(other is X509CertificateData cert))
			{
				return 1;
			}

			return string.Compare(Certificate.SubjectName.GetDisplayName(), cert.Certificate.SubjectName.GetDisplayName(), StringComparison.OrdinalIgnoreCase);
		}
	}
}
