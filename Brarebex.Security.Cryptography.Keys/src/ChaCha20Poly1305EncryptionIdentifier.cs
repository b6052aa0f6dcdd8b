/*
 * Represents a ChaCha20-Poly1305 algorithm identifier sequence. It can be parsed from a reader, or
 * used through a shared instance that holds only the algorithm OID. Parsing reads an object
 * identifier and then a parameter that is either a null or an octet string. GetIv returns that
 * octet string as the IV. Every member that would build an algorithm throws, so the type can name
 * and parse the identifier but not encrypt.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class ChaCha20Poly1305EncryptionIdentifier
		: EncryptionIdentifier
	{

		/// <summary>
		/// Shared instance built from the algorithm OID alone, with no parameter passed.
		/// </summary>
		public static readonly ChaCha20Poly1305EncryptionIdentifier Default = new ChaCha20Poly1305EncryptionIdentifier();

		/// <summary>
		/// These are the only two types accepted for the parameter element after the OID.
		/// </summary>
		static readonly IAsn1Factory[] _ParserFactories = new IAsn1Factory[]
		{
			Asn1Factory<Asn1Null>.Default,
			Asn1Factory<Asn1OctetString>.Default
		};

		private ChaCha20Poly1305EncryptionIdentifier()
			: base(Oids.Algorithms.ChaCha20Poly1305)
		{
		}

		public ChaCha20Poly1305EncryptionIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, ReadElements, mode)
		{
		}

		static IEnumerable<Asn1Object> ReadElements(
			BinaryReader reader)
		{
			yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.AllowDefault);
			// The parameter is read unconditionally, as a null or an octet string.
			yield return Asn1Choice.Read(reader, _ParserFactories);
		}

		public override byte[] GetIv()
		{
			if (Items.Count < 2)
				throw new System.InvalidOperationException("No IV is present.");
			// A parsed null parameter is not an Asn1OctetString, so this cast throws
			// InvalidCastException.
			var octets = (Asn1OctetString)Items[1];
			return octets.GetValue();
		}
		/// <summary>
		/// Reports authenticated encryption even though no algorithm can be created.
		/// </summary>
		public override bool ProvidesAuthenticatedEncryption => true;

		/// <summary>
		/// No SymmetricAlgorithm implements ChaCha20-Poly1305, so the identifier is only named and
		/// parsed, never used to encrypt.
		/// </summary>
		public override SymmetricAlgorithm CreateAlgorithm() => throw new System.NotSupportedException("ChaCha20-Poly1305 is not supported.");

		public override SymmetricAlgorithm GetAlgorithm(byte[] key) => throw new System.NotSupportedException("ChaCha20-Poly1305 is not supported.");

		public override EncryptionIdentifier WithIV(SymmetricAlgorithm algorithm) => throw new System.NotSupportedException("ChaCha20-Poly1305 is not supported.");
	}
}
