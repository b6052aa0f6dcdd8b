using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Disables Signing and encryption
	/// </summary>
	public class SigningAndEncryptionDisabled : SigningAndEncryptionSettings
	{
		/// <summary>
		/// Creates a new instance of the <see cref="SigningAndEncryptionDisabled"/> class.
		/// </summary>
		private SigningAndEncryptionDisabled()
			: base(Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.None, MessageIntegrityCheckAlgorithm.None, false)
		{
		}

		/// <summary>
		/// Gets the default <see cref="SigningAndEncryptionDisabled"/> instance.
		/// </summary>
		public static SigningAndEncryptionDisabled Default { get; } = new SigningAndEncryptionDisabled();
	}
}
