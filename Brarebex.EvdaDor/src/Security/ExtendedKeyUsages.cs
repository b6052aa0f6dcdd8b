/*
 * Shared extended key usage identifiers kept as static `Oid` fields, built once when the class is
 * first used. Callers compare against them or pass them to certificate APIs.
 */
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Every caller gets the same `Oid` instance, and `Oid` is mutable, so changing a returned
	/// value would change it for all users.
	/// </summary>
	public static class ExtendedKeyUsages
	{
		/// <summary>
		/// 1.3.6.1.5.5.7.3.1
		/// </summary>
		public static readonly Oid ServerAuthentication = new Oid("1.3.6.1.5.5.7.3.1");

		/// <summary>
		/// 1.3.6.1.5.5.7.3.2
		/// </summary>
		public static readonly Oid ClientAuthentication = new Oid("1.3.6.1.5.5.7.3.2");

		/// <summary>
		/// 1.3.6.1.5.5.7.3.3
		/// </summary>
		public static readonly Oid CodeSigning = new Oid("1.3.6.1.5.5.7.3.3");

		/// <summary>
		/// 1.3.6.1.5.5.7.3.4
		/// </summary>
		public static readonly Oid EmailProtection = new Oid("1.3.6.1.5.5.7.3.4");

		/// <summary>
		/// 1.3.6.1.5.5.7.3.8
		/// </summary>
		public static readonly Oid TimeStamping = new Oid("1.3.6.1.5.5.7.3.8");

		/// <summary>
		/// 1.3.6.1.5.5.7.3.9
		/// </summary>
		public static readonly Oid OcspSigning = new Oid("1.3.6.1.5.5.7.3.9");

		/// <summary>
		/// 2.5.29.37.0
		/// </summary>
		public static readonly Oid AnyKeyUsage = new Oid("2.5.29.37.0");
	}
}
