using System;

using Brarebex.Net;
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a signature for a PGP key.
	/// </summary>
	public class PgpKeySigningReference
	{
		/// <summary>
		/// Gets or sets the key id (fingerprint) of the key that was used to create the signature.
		/// This key may not be in the database anymore.
		/// </summary>
		public string KeyId { get; set; }

		/// <summary>
		/// Gets or sets the fingerprint of the primary key in case the key that was used to sign
		/// has been turned into a subkey (or if the referenced key is a subkey).
		/// </summary>
		public string Footprint { get; set; }

		/// <summary>
		/// Gets or sets the mail address that was used for signing.
		/// </summary>
		public EmailAddressWithDisplayName MailAddress { get; set; }
		
		/// <summary>
		/// Gets or sets the time since when the signature is valid.
		/// </summary>
		public DateTime ValidFrom { get; set; }
		
		/// <summary>
		/// Gets or sets the time when the signature expires.
		/// </summary>
		public DateTime? ValidTo { get; set; }
		
		/// <summary>
		/// Gets or sets the status of the referenced key.
		/// </summary>
		public PgpKeyReferenceStatus KeyReferenceStatus { get; set; }
	}
}
