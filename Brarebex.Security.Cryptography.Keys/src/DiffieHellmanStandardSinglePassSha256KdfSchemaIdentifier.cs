using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the standard Diffie-Hellman single pass SHA256 KDF <see cref="EncryptionSchemeAlgorithmIdentifier"/>.
	/// 
	/// The parameters for this identifier are:
	/// - <see cref="HashAlgorithmName.SHA256"/>
	/// - The key wrap algorithm given to the ctor.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier
		: DiffieHellmanStandardSinglePassShaKdfSchemaIdentifier
	{
		/// <summary>
		/// Pairs the standard SHA256 scheme identifier with the given key wrap algorithm; the
		/// static defaults below are built through this constructor.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(OidSlim keyWrapAlgorithm)
			: base(Oids.Algorithms.DiffieHellmanStandardSinglePassSha256KdfSchema, keyWrapAlgorithm)
		{
		}
		/// <summary>
		/// Parsing is done by the base class; this type only fixes the hash as SHA256.
		/// </summary>
		public DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, mode)
		{
		}

		public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA256;

		/// <summary>
		/// Defines the default with the <see cref="HashAlgorithmName.SHA256"/> and the key wrap algorithm <see cref="Oids.KeyWrapAlgorithms.Aes128"/>.
		/// </summary>
		public static readonly DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier
			DefaultWithAes128 = new DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(Oids.KeyWrapAlgorithms.Aes128);

		/// <summary>
		/// Defines the default with the <see cref="HashAlgorithmName.SHA256"/> and the key wrap algorithm <see cref="Oids.KeyWrapAlgorithms.Aes192"/>.
		/// </summary>
		public static readonly DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier
			DefaultWithAes192 = new DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(Oids.KeyWrapAlgorithms.Aes192);

		/// <summary>
		/// Defines the default with the <see cref="HashAlgorithmName.SHA256"/> and the key wrap algorithm <see cref="Oids.KeyWrapAlgorithms.Aes256"/>.
		/// </summary>
		public static readonly DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier
			DefaultWithAes256 = new DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(Oids.KeyWrapAlgorithms.Aes256);

	}
}
