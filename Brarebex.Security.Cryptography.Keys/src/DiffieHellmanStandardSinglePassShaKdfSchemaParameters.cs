using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
	/// <summary>
	/// Defines the parameters of the standard Diffie-Hellman single pass SHA KDF schemes,
	/// holding the key wrap algorithm.
	/// </summary>
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public sealed class DiffieHellmanStandardSinglePassShaKdfSchemaParameters
		: Asn1Sequence
	{
		public DiffieHellmanStandardSinglePassShaKdfSchemaParameters(
			BinaryReader reader)
			: base(reader)
		{
			KeyWrapAlgorithm = RegisterObjectIdentifier();
			// A second element after the key wrap identifier is optional on read; when built in
			// code a null is always written in that place.
			TryRegisterUnknownObject();

			// Freezing ends registration, so each constructor must register every element before
			// this call.
			Freeze();
		}

		public DiffieHellmanStandardSinglePassShaKdfSchemaParameters(OidSlim keyWrapAlgorithm)
		{
			KeyWrapAlgorithm = Register(keyWrapAlgorithm);
			Register(Asn1Null.Default);

			Freeze();
		}

		public OidSlim KeyWrapAlgorithm { get; }
	}
}
