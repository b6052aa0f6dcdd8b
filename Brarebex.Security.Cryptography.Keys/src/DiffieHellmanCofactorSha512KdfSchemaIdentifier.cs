using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the Diffie-Hellman single pass SHA512 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanCofactorSha512KdfSchemaIdentifier
		: DiffieHellmanCofactorKdfSchemaIdentifier
	{
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA512.
		/// </summary>
		public DiffieHellmanCofactorSha512KdfSchemaIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		/// <summary>
		/// Uses the cofactor SHA512 scheme identifier together with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanCofactorSha512KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanCofactorSinglePassSha512KdfSchema, keyWrapAlgorithm)
		{
		}

		/// <summary>
		/// Gets the SHA512 <see cref="HashAlgorithmName"/>.
		/// </summary>
		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA512;
	}
}
