using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the Diffie-Hellman single pass SHA384 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanCofactorSha384KdfSchemaIdentifier
		: DiffieHellmanCofactorKdfSchemaIdentifier
	{
		/// <summary>
		/// Uses the cofactor SHA384 scheme identifier together with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanCofactorSha384KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanCofactorSinglePassSha384KdfSchema, keyWrapAlgorithm)
		{
		}

		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA384.
		/// </summary>
		public DiffieHellmanCofactorSha384KdfSchemaIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		/// <summary>
		/// Gets the SHA384 <see cref="HashAlgorithmName"/>.
		/// </summary>
		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA384;
	}
}
