namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Configuration for RSA key generation.
	/// </summary>
	public class RsaPgpKeyConfiguration : PgpKeyConfiguration
	{
		/// <summary>
		/// Size of signature and encryption (sub)key of one generated key pair.
		/// </summary>
		public int KeySize { get; set; }
	}
}
