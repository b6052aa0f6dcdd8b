using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the standard Diffie-Hellman single pass SHA512 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// 
	/// The parameters for this identifier are:
	/// - <see cref="HashAlgorithmName.SHA512"/>
	/// - The key wrap algorithm given to the ctor.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanStandardSinglePassSha512KdfSchemaIdentifier
		: DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier
	{
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA512.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha512KdfSchemaIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		/// <summary>
		/// Pairs the standard SHA512 scheme identifier with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha512KdfSchemaIdentifier(
			OidSlim keyWrapAlgorithm
			) : base(Oids.Algorithms.DiffieHellmanStandardSinglePassSha512KdfSchema, keyWrapAlgorithm)
		{
		}

		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA512;
	}
}
