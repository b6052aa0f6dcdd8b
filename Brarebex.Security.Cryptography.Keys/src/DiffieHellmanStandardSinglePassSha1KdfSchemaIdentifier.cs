using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the standard Diffie-Hellman single pass SHA1 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// 
	/// The parameters for this identifier are:
	/// - <see cref="HashAlgorithmName.SHA1"/>
	/// - The key wrap algorithm given to the ctor.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanStandardSinglePassSha1KdfSchemaIdentifier
		: DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier
	{
		/// <summary>
		/// Pairs the standard SHA1 scheme identifier with the given key wrap algorithm.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha1KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanStandardSinglePassSha1KdfSchema, keyWrapAlgorithm)
		{

		}
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA1.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha1KdfSchemaIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA1;
	}
}
