/*
 * Represents a DES algorithm identifier: an OID followed by an optional null and an optional
 * octet-string IV. It creates DES instances through System.Security.Cryptography.DES. GetAlgorithm
 * loads one with this identifier's IV and the caller's key. WithIV goes the other way, producing a
 * new identifier that carries an algorithm's IV.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DesEncryptionIdentifier
		: EncryptionIdentifier
	{
		public DesEncryptionIdentifier()
			: base(Oids.Algorithms.Des)
		{
		}

		/// <summary>
		/// The IV is stored as an octet-string item after the OID.
		/// </summary>
		public DesEncryptionIdentifier(byte[] iv)
			: base(Oids.Algorithms.Des, new Asn1OctetString(iv))
		{
		}

		public DesEncryptionIdentifier(
			BinaryReader reader, 
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, ReadElements, mode)
		{
		}

		static IEnumerable<Asn1Object> ReadElements(
			BinaryReader reader)
		{
			yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.AllowDefault);
			Asn1Object parms;
			// The two optional reads run in order, so a parsed sequence may hold a null, an IV,
			// both, or neither.
			if (Asn1Optional.Read(reader, Asn1Factory<Asn1Null>.Default, out parms))
				yield return parms;
			if (Asn1Optional.Read(reader, Asn1Factory<Asn1OctetString>.Default, out parms))
				yield return parms;
		}

		public override SymmetricAlgorithm CreateAlgorithm()
		{
			return System.Security.Cryptography.DES.Create();
		}

		public override SymmetricAlgorithm GetAlgorithm(byte[] key)
		{
			var result = System.Security.Cryptography.DES.Create();
			// The IV is set before the key is checked. With no IV and a null key, the
			// InvalidOperationException from GetIv is thrown first.
			result.IV = GetIv();
			result.Key = key ?? throw new ArgumentNullException(nameof(key));
			return result;
		}

		/// <summary>
		/// Throws when no octet string parameter item was read or built. A null that precedes
		/// the IV is skipped.
		/// </summary>
		public override byte[] GetIv()
		{
			// Skip(1) passes over the OID, and OfType skips a preceding null, so the first octet
			// string is taken.
			var octets = Items.Skip(1).OfType<Asn1OctetString>().FirstOrDefault()
				?? throw new InvalidOperationException("No IV is present.");
			return octets.GetValue();
		}

		public override EncryptionIdentifier WithIV(SymmetricAlgorithm algorithm)
		{
			if (algorithm == null)
				throw new ArgumentNullException(nameof(algorithm));
			// Only the IV is copied; the algorithm's key is not stored in the identifier.
			return new DesEncryptionIdentifier(algorithm.IV);
		}

		public override bool ProvidesAuthenticatedEncryption => false;
	}
}
