namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Always searches the service store location. Name and KeyId narrow the search when they are
	/// set.
	/// </summary>
	public class PgpKeyFilter : CertificateFilter
	{
		public string Name { get; set; }

		public string KeyId { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PgpKeyFilter" /> class.
		/// </summary>
		/// <param name="storeIds">The store ids.</param>
		public PgpKeyFilter(CertificateStoreIds storeIds) : base(storeIds, CertificateStoreLocations.Service)
		{
		}
	}
}
