using System.IO;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the cofactor Diffie-Hellman single pass SHA256 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanCofactorSha256KdfSchemaIdentifier
		: DiffieHellmanCofactorKdfSchemaIdentifier
	{
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA256.
		/// </summary>
		public DiffieHellmanCofactorSha256KdfSchemaIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		/// <summary>
		/// Uses the cofactor SHA256 scheme identifier together with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanCofactorSha256KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanCofactorSinglePassSha256KdfSchema, keyWrapAlgorithm)
		{
		}

		/// <summary>
		/// Gets the SHA256 <see cref="HashAlgorithmName"/>.
		/// </summary>
		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA256;
	}
}
