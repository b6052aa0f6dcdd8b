using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.Cryptography
{
	/// <summary>
	/// Contains the OpenPGP key used for encryption and the preferred algorithm of the recipient
	/// </summary>
	public class EncryptionPgpKey
	{
		/// <summary>
		/// The OpenPGP key used for encryption
		/// </summary>
		public IPgpKey Key { get; private set; }

		/// <summary>
		/// The algorithm to be used for encryption as preferred by the recipient
		/// </summary>
		public EncryptionAlgorithm EncryptionAlgorithm { get; private set; }

		/// <summary>
		/// Creates a new instance of the <see cref="EncryptionPgpKey"/> class.
		/// </summary>
		/// <param name="certificate">The OpenPGP key used for encryption</param>
		/// <param name="encryptionAlgorithm">The algorithm to be used for encryption as preferred by the recipient</param>
		public EncryptionPgpKey(IPgpKey certificate, EncryptionAlgorithm encryptionAlgorithm)
		{
			// The key and algorithm are stored as given with no null check.
			Key = certificate;
			EncryptionAlgorithm = encryptionAlgorithm;
		}
	}
}
