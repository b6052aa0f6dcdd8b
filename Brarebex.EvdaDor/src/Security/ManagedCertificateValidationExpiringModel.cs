/*
 * Immutable data holder for a certificate nearing expiry; it stores `RemainingDays` exactly as
 * given and never computes it from `ExpirationDate`.
 */
using System;

namespace Brarebex.EvdaDor.Security
{
	public class ManagedCertificateValidationExpiringModel
	{
		public string OwnedDomainName { get; }
		public DateTime ExpirationDate { get; }
		public int RemainingDays { get; }
		public string WebAppUrl { get; }

		public ManagedCertificateValidationExpiringModel(string ownedDomainName,
			DateTime expirationDate,
			int remainingDays,
			string webAppUrl)
		{
			OwnedDomainName = ownedDomainName;
			ExpirationDate = expirationDate;
			RemainingDays = remainingDays;
			WebAppUrl = webAppUrl;
		}
	}
}
