using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Pgp key list search filter properties.
	/// </summary>
	public class PgpKeySearchFilter : IPagedFilter
	{
		/// <summary>
		/// Gets or sets a name fragment to search for.
		/// </summary>
		public string NameFragment { get; set; }

		/// <summary>
		/// The PGP keytypes that should be returned.
		/// </summary>
		public PgpKeyTypes PgpKeyTypes { get; set; }

		/// <summary>
		/// Gets or sets the validity of the keys that should be returned.
		/// </summary>
		public KeyValidity KeyValidity { get; set; }

		/// <summary>
		/// Gets or sets the number of (leading) rows to skip.
		/// </summary>
		/// <remarks>Set this to <c>null</c> to select from start (default)</remarks>
		public int? RowOffset { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of rows to retrieve.
		/// </summary>
		/// <remarks>Set this to <c>null</c> (default) to select unlimited number of rows.</remarks>
		public int? RowCount { get; set; }
	}
}
