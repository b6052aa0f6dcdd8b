using System.Collections.Generic;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents all certificates for a owned domain.
	/// </summary>
	public class OwnedDomain
	{
		/// <summary>
		/// Gets or sets the domain.
		/// </summary>
		public string Domain { get; set; }

		/// <summary>
		/// Gets or sets a list of summaries of public key certificates.
		/// </summary>
		public IList<CertificateSummary> CertificateSummaries { get; set; }

		/// <summary>
		/// Gets or sets a list of PGP keys.
		/// </summary>
		public IList<PgpKeySummary> PgpKeySummaries { get; set; }

		/// <summary>
		/// Gets or sets the DKIM configuration.
		/// </summary>
		public DkimConfiguration Dkim { get; set; }
	}
}
