using System.IO;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the cofactor Diffie-Hellman single pass SHA1 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanCofactorSha1KdfSchemaIdentifier
		: DiffieHellmanCofactorKdfSchemaIdentifier
	{
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA1.
		/// </summary>
		public DiffieHellmanCofactorSha1KdfSchemaIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		/// <summary>
		/// Uses the cofactor SHA1 scheme identifier together with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanCofactorSha1KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanCofactorSinglePassSha1KdfSchema, keyWrapAlgorithm)
		{
		}

		/// <summary>
		/// Gets the SHA1 <see cref="HashAlgorithmName"/>.
		/// </summary>
		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA1;
	}
}
