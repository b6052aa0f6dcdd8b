using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Resolves unset RSA padding choices to PKCS #1 v1.5.
	/// </summary>
	public static class RsaPaddingExtension
	{
		/// <summary>
		/// Gets the value of this instance if it has value, otherwise <see cref="RsaEncryptionPadding.Pkcs15"/>
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public static RsaEncryptionPadding OrDefault(this RsaEncryptionPadding? instance)
		{
			// Null gives Pkcs15; any explicit value is kept, including the enum's zero value.
			return instance.GetValueOrDefault(RsaEncryptionPadding.Pkcs15);
		}

		/// <summary>
		/// Gets the value of this instance if it has value, otherwise <see cref="RsaSignaturePadding.Pkcs15"/>
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public static RsaSignaturePadding OrDefault(this RsaSignaturePadding? instance)
		{
			// Same rule for signatures: only null falls back to Pkcs15.
			return instance.GetValueOrDefault(RsaSignaturePadding.Pkcs15);
		}
	}
}
