using System;
using System.Collections.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.MailRouting;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a single address for a <see cref="LocalUser"/>.
	/// </summary>
	[Serializable]
	public sealed class LocalAddress
	{
		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		public EmailAddress Address { get; set; }

		/// <summary>
		/// Gets or sets whether this email address is enabled the delivery of email 
		/// for the <see cref="LocalUser"/> is enabled.
		/// </summary>
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether this email address is the default address for the 
		/// <see cref="LocalUser"/>.
		/// </summary>
		public bool IsDefaultAddress { get; set; }

		/// <summary>
		/// Gets a list of associated <see cref="CertificateSummary">public key certificates</see>.
		/// </summary>
		public IList<CertificateSummary> AssociatedCertificates { get; set; }

		/// <summary>
		/// Gets a list of associated <see cref="PgpKeySummary">PGP keys</see>.
		/// </summary>
		public IList<PgpKeySummary> AssociatedPgpKeys { get; set; }

		/// <summary>
		/// Gets a list of associated <see cref="AddressRewritingEntry">address rewriting entries</see>.
		/// </summary>
		public IList<AddressRewritingEntry> AddressRewritingEntries { get; set; }

		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="LocalAddress"/>.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the current <see cref="LocalAddress"/>.</returns>
		public override string ToString()
		{
			// Address is not checked, so this throws NullReferenceException while Address is null,
			// as on a new instance. The list properties are also never initialized here and stay
			// null until set.
			return Address.ToString();
		}
	}
}
