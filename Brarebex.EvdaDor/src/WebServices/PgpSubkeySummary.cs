using System;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a single subkey.
	/// </summary>
	[Serializable]
	public class PgpSubkeySummary
	{
		/// <summary>
		/// Gets or sets whether the subkey is the current subkey
		/// </summary>
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether the subkey is revoked.
		/// </summary>
		public bool IsRevoked { get; set; }
		
		/// <summary>
		/// Gets or sets the <see cref="PgpKeyAlgorithm">algorithm</see> of the subkey.
		/// </summary>
		public PgpKeyAlgorithm Type { get; set; }

		/// <summary>
		/// Gets or sets the length of the key.
		/// </summary>
		public int KeyLength { get; set; }

		/// <summary>
		/// Gets or sets the key id.
		/// </summary>
		public string KeyId { get; set; }

		/// <summary>
		/// Gets or sets whether the key can be used to sign.
		/// </summary>
		public bool CanSign { get; set; }
		
		/// <summary>
		/// Gets or sets whether the key can be used to encrypt.
		/// </summary>
		public bool CanEncrypt { get; set; }
	}
}
