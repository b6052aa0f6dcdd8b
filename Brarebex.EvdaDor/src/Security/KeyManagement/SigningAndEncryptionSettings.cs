using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Defines a set of settings used for signing and encrypting emails.
	/// </summary>
	public abstract class SigningAndEncryptionSettings
	{
		/// <summary>
		/// Protocol agnostic encryption algorithm.
		/// </summary>
		public EncryptionAlgorithm? EncryptionAlgorithm { get; }

		/// <summary>
		/// Protocol agnostic message integrity check algorithm.
		/// </summary>
		public MessageIntegrityCheckAlgorithm? SignatureAlgorithm { get; }

		/// <summary>
		/// Marks, if after encryption / signing changing of the algorithms is allowed.
		/// </summary>
		public bool AreAlgorithmsPinned { get; }

		/// <summary>
		/// A string to identify the settings instance for signing support.
		/// </summary>
		public virtual string SigningGroupingKey => GetType().FullName + SignatureAlgorithm.ToString();

		/// <summary>
		/// A string to identify the settings instance for encryption support.
		/// </summary>
		public virtual string EncryptionGroupingKey => GetType().FullName + EncryptionAlgorithm.ToString();

		/// <summary>
		/// Creates a new instance from the <see cref="SigningAndEncryptionSettings"/> class.
		/// </summary>
		/// <param name="encryptionAlgorithm">Protocol agnostic encryption algorithm.</param>
		/// <param name="signatureAlgorithm">Protocol agnostic message integrity check algorithm.</param>
		/// <param name="areAlgorithmsPinned">Marks, if after encryption / signing changing of the algorithms is allowed.</param>
		protected SigningAndEncryptionSettings(EncryptionAlgorithm? encryptionAlgorithm, MessageIntegrityCheckAlgorithm? signatureAlgorithm, bool areAlgorithmsPinned)
		{
			// Null algorithms are kept as null, which the grouping keys render as an empty string.
			EncryptionAlgorithm = encryptionAlgorithm;
			SignatureAlgorithm = signatureAlgorithm;
			AreAlgorithmsPinned = areAlgorithmsPinned;
		}
	}
}
