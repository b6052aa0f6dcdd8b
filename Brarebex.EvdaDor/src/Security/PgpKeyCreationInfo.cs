using System;



using Brarebex.Net;

namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Immutable parameters for generating a PGP key pair. Curves default to None, and lengths and
	/// curves are not checked against the chosen algorithms here.
	/// </summary>
	public sealed class PgpKeyCreationInfo
	{
		public EmailAddressWithDisplayName MailAddress { get; private set; }

		/// <summary>
		/// Null leaves the validity open as far as this type is concerned.
		/// </summary>
		public DateTime? ValidTo { get; private set; }

		/// <summary>
		/// Optional key used to sign the new key; null means no extra signature is requested.
		/// </summary>
		public IPgpKey SigningKey { get; private set; }

		public PgpKeyAlgorithm KeyAlgorithm { get; private set; }
		public PgpKeyAlgorithm SubkeyAlgorithm { get; private set; }


		public int KeyLength { get; private set; }
		public int SubkeyLength { get; private set; }

		public PgpKeyCurve KeyCurve { get; private set; }
		public PgpKeyCurve SubkeyCurve { get; private set; }


		/// <summary>
		/// Initializes a new instance of the <see cref="PgpKeyCreationInfo" /> class.
		/// </summary>
		/// <param name="mailAddress">The mail address.</param>
		/// <param name="validTo">The valid to.</param>
		/// <param name="signingKey">The signing key.</param>
		/// <param name="keyAlgorithm">The key algorithm.</param>
		/// <param name="subkeyAlgorithm">The subkey algorithm.</param>
		/// <param name="keyLength">Length of the key.</param>
		/// <param name="subkeyLength">Length of the subkey.</param>
		/// <param name="keyCurve">The key curve</param>
		/// <param name="subkeyCurve">The subkey curve</param>
		public PgpKeyCreationInfo(EmailAddressWithDisplayName mailAddress, PgpKeyAlgorithm keyAlgorithm, int keyLength, PgpKeyAlgorithm subkeyAlgorithm, int subkeyLength, DateTime? validTo = null, IPgpKey signingKey = null, PgpKeyCurve keyCurve = PgpKeyCurve.None, PgpKeyCurve subkeyCurve = PgpKeyCurve.None)
		{
			MailAddress = mailAddress;
			KeyAlgorithm = keyAlgorithm;
			KeyLength = keyLength; 
			SubkeyAlgorithm = subkeyAlgorithm;
			SubkeyLength = subkeyLength;
			ValidTo = validTo;
			SigningKey = signingKey;

			KeyCurve = keyCurve;
			SubkeyCurve = subkeyCurve;
		}
	}
}
