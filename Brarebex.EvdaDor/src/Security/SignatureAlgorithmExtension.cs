/*
 * Maps `SignatureAlgorithm` values to `Oid` instances that are built once, when the class is first
 * used.
 */
using System;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.Security
{
	/// <summary>
	/// Provides extension methods on <see cref="SignatureAlgorithm"/>;
	/// </summary>
	public static class SignatureAlgorithmExtension
	{
		/// <summary>
		/// These two identifiers are written as literals, while the rest come from the framework's
		/// name-to-OID lookup.
		/// </summary>
		private static readonly Oid Md2SignatureId = new Oid("1.2.840.113549.2.2");
		private static readonly Oid Md4SignatureId = new Oid("1.2.840.113549.2.4");

		/// <summary>
		/// These are resolved through `CryptoConfig.MapNameToOID` during static initialization.
		/// </summary>
		private static readonly Oid Sha1SignatureId = new Oid(CryptoConfig.MapNameToOID(@"SHA1"));
		private static readonly Oid Sha512SignatureId = new Oid(CryptoConfig.MapNameToOID(@"SHA512"));
		private static readonly Oid Sha256SignatureId = new Oid(CryptoConfig.MapNameToOID(@"SHA256"));
		private static readonly Oid Sha384SignatureId = new Oid(CryptoConfig.MapNameToOID(@"SHA384"));
		private static readonly Oid Md5SignatureId = new Oid(CryptoConfig.MapNameToOID(@"MD5"));

		/// <summary>
		/// Converts the signature algorithm to an oid.
		/// </summary>
		/// <param name="algorithm">The signature algorithm.</param>
		/// <returns>The oid that identifies the <see cref="SignatureAlgorithm"/>.</returns>
		/// <exception cref="NotSupportedException"></exception>
		public static Oid ToOid(this SignatureAlgorithm algorithm)
		{
			// Each case returns a shared cached `Oid`, so repeated calls give the same object and
			// callers should not modify it.
			switch (algorithm)
			{
				case SignatureAlgorithm.Sha1:
					return Sha1SignatureId;
				case SignatureAlgorithm.Sha512:
					return Sha512SignatureId;
				case SignatureAlgorithm.Sha256:
					return Sha256SignatureId;
				case SignatureAlgorithm.Sha384:
					return Sha384SignatureId;
				case SignatureAlgorithm.MD2:
					return Md2SignatureId;
				case SignatureAlgorithm.MD4:
					return Md4SignatureId;
				case SignatureAlgorithm.MD5:
					return Md5SignatureId;
				default:
					// Any enum value without a case, including undefined numeric casts, ends up
					// here.
					throw new NotSupportedException($"EncryptionAlgorithm '{algorithm}' is not supported.");
			}
		}
	}
}
