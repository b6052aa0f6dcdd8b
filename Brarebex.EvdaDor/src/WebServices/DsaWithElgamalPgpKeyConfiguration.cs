namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Configuration for generating DSA keys with ELGamal encryption subkeys.
	/// </summary>
	public class DsaWithElgamalPgpKeyConfiguration : PgpKeyConfiguration
	{
		
		/// <summary>
		/// Size of the generated primary key pair.
		/// </summary>
		public int SignatureKeySize { get; set; }

		/// <summary>
		/// Size of the generated encryption subkey.
		/// </summary>
		public int EncryptionKeySize { get; set; }
	}
}
