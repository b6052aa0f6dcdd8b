using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Defines an update of a PGP key.
	/// </summary>
	public sealed class PgpKeyUpdateInfo
	{
		/// <summary>A constant that can be used to leave a key unchanged.</summary>
		public const string KeepExistingKey = "";

		/// <summary>
		/// Gets or sets a list of identifiers that represent keys to be deleted.
		/// </summary>
		public List<string> KeysToDelete { get; set; }
		
		/// <summary>
		/// Gets or sets the address that this update applies to.
		/// </summary>
		public EmailAddress UserAddress { get; set; }

		/// <summary>
		/// Gets or sets a list of identifiers that should be promoted to active keys.
		/// </summary>
		public List<string> KeysToPromote { get; set; }

		/// <summary>
		/// Gets or sets the fingerprint of the active encryption key which should be unchanged.
		/// </summary>
		public string ActiveEncryptionKeyFootprint { get; set; }

		/// <summary>
		/// Gets or sets the fingerprint of the active signature key which should be unchanged.
		/// </summary>
		public string ActiveSigningKeyFootprint { get; set; }
	}
}
