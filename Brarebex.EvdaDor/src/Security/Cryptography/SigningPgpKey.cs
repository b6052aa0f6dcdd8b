using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains the OpenPGP key used for signing and the preferred signature algorithm of the recipient
	/// </summary>
	public class SigningPgpKey
	{
		/// <summary>
		/// The OpenPGP key used for signing
		/// </summary>
		public IPgpKey Key { get; private set; }

		/// <summary>
		/// The signature algorithm to be used as preferred by the recipient
		/// </summary>
		public MessageIntegrityCheckAlgorithm HashAlgorithm { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="SigningPgpKey"/> class.
		/// </summary>
		/// <param name="key">The certificate to be used for signing</param>
		/// <param name="hashAlgorithm">The signature algorithm to be used as preferred by the recipient</param>
		public SigningPgpKey(IPgpKey key, MessageIntegrityCheckAlgorithm hashAlgorithm)
		{
			// The key and hash algorithm are stored as given with no null check.
			Key = key;
			HashAlgorithm = hashAlgorithm;
		}
	}
}
