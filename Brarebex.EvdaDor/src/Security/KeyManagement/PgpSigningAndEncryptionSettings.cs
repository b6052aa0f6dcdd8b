using System.Collections.Generic;

using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Defines settings for signing or encrypting mime using the OpenPGP protocol
	/// </summary>
	public sealed class PgpSigningAndEncryptionSettings : SigningAndEncryptionSettings
	{
		/// <summary>
		/// The keys used for encrypting or signing emails.
		/// </summary>
		public IReadOnlyCollection<IPgpKey> Keys { get; } = new List<IPgpKey>();

		/// <summary>
		/// Creates a new instance of <see cref="PgpSigningAndEncryptionSettings"/> type.
		/// </summary>
		/// <param name="keys">The keys used for encrypting or signing emails.</param>
		/// <param name="encryptionAlgorithm">Protocol agnostic encryption algorithm.</param>
		/// <param name="signatureAlgorithm">Protocol agnostic message integrity check algorithm.</param>
		/// <param name="areAlgorithmsPinned">Marks, if after encryption / signing changing of the algorithms is allowed.</param>
		public PgpSigningAndEncryptionSettings(IReadOnlyCollection<IPgpKey> keys, EncryptionAlgorithm? encryptionAlgorithm, MessageIntegrityCheckAlgorithm? signatureAlgorithm, bool areAlgorithmsPinned)
			: base(encryptionAlgorithm, signatureAlgorithm, areAlgorithmsPinned)
		{
			// The given collection replaces the empty default list, so passing null leaves Keys
			// null.
			Keys = keys;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="PgpSigningAndEncryptionSettings"/> type with only an signing algorithm.
		/// </summary>
		public PgpSigningAndEncryptionSettings(MessageIntegrityCheckAlgorithm messageIntegrityCheckAlgorithm)
			: base(Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.None, messageIntegrityCheckAlgorithm, false)
		{
		}

		/// <summary>
		/// Gets the default instance of <see cref="PgpSigningAndEncryptionSettings"/>
		/// </summary>
		public static PgpSigningAndEncryptionSettings Default { get; } = new PgpSigningAndEncryptionSettings(MessageIntegrityCheckAlgorithm.Sha256);
	}
}
