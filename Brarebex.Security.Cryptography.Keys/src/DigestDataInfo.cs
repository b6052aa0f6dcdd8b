/*
 * Parses a digest-data sequence from a reader in a fixed order: an integer, an algorithm
 * identifier, a nested CmsContentInfo and an octet string.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
	[Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class DigestDataInfo
		: Asn1Sequence
	{
		public DigestDataInfo(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, ReadElements, mode)
		{
		}

		static IEnumerable<Asn1Object> ReadElements(
			BinaryReader reader)
		{
			yield return new Asn1Integer(reader, Asn1IdentifierValidation.AllowDefault);
			yield return Asn1AlgorithmIdentifier.Read(reader);
			// The nested content info reads its own content-type OID and tagged content.
			yield return new CmsContentInfo(reader, Asn1IdentifierValidation.AllowDefault);
			yield return new Asn1OctetString(reader, Asn1IdentifierValidation.AllowDefault);
		}
	}
}
