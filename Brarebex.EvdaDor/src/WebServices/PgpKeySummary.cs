using System;
using System.Collections.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Holds all relevant information regarding a PGP key.
	/// </summary>
	[Serializable]
	public class PgpKeySummary
	{
		/// <summary>
		/// Gets or sets whether the key can be used to encrypt messages.
		/// </summary>
		public CryptographicKeyCapability EncryptionCapability { get; set; }

		/// <summary>
		/// Gets or sets whether the key can be used to sign messages.
		/// </summary>
		public CryptographicKeyCapability SignatureCapability { get; set; }

		/// <summary>
		/// Gets or sets the type of the key.
		/// </summary>
		public PgpKeyType KeyType { get; set; }

		/// <summary>
		/// Gets or sets the main <see cref="System.Net.Mail.MailAddress"/> on which the key is used.
		/// </summary>
		public EmailAddressWithDisplayName MailAddress { get; set; }

		/// <summary>
		/// Gets or sets the date on which the key is valid.
		/// </summary>
		public DateTime ValidFrom { get; set; }

		/// <summary>
		/// Gets or sets the date until which the key is valid.
		/// </summary>
		public DateTime? ValidTo { get; set; }

		/// <summary>
		/// Gets or sets the encryption key footprint (fingerprint).
		/// </summary>
		public string Footprint { get; set; }

		/// <summary>
		/// Gets or sets a list of <see cref="PgpSubkeySummary">Pgp subkey informations</see>.
		/// </summary>
		public IList<PgpSubkeySummary> PgpKeySummaries { get; set; }

		/// <summary>
		/// Gets or sets a list of email addresses the public key first occurred in.
		/// </summary>
		public IList<EmailAddressWithDisplayName> AdditionalMailAddresses { get; set; }

		/// <summary>
		/// Gets or sets a list of <see cref="PgpKeySigningReference">Pgp keys signed with this key (that are known to this EvdaDor server)</see>.
		/// </summary>
		public IList<PgpKeySigningReference> Signers { get; set; }
	}
}
