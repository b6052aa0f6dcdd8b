/*
 * Models a CMS ContentInfo sequence: a content-type OID followed by content tagged [0]. When
 * parsed, the OID is read first and then passed to Asn1Factory.Create, which reads the tagged
 * content. When built, signed, enveloped, auth-enveloped or PKI data is wrapped under its matching
 * OID. Raw data goes through Build as a streaming octet string. ContentType and Content read back
 * the first and second items.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
	public class CmsContentInfo
		: Asn1Sequence
	{
		public CmsContentInfo(
			BinaryReader reader,
			Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowDefault)
			: base(reader, ReadElements, mode)
		{
		}

		/// <summary>
		/// With waitForContent true, an empty streaming octet string is added. With false, the
		/// sequence holds only the OID.
		/// </summary>
		public CmsContentInfo(
			OidSlim contentOid, bool waitForContent) : base(Build(contentOid, null, waitForContent))
		{

		}

		/// <summary>
		/// A null data array yields an OID-only sequence, because Build's waitForContent then
		/// defaults to false.
		/// </summary>
		public CmsContentInfo(OidSlim contentOid, byte[] data) : base(Build(contentOid, data))
		{
		}

		/// <summary>
		/// Create a Cms content info from signed data
		/// </summary>
		/// <param name="signedData"></param>
		public CmsContentInfo(Asn1SignedData signedData) : base(
			new Asn1ObjectIdentifier(SignedDataOid),
			new Asn1TaggedValue<Asn1SignedData>(0, signedData))
		{
		}

		/// <summary>
		/// Create a Cms content info from enveloped data
		/// </summary>
		/// <param name="envelopedData"></param>
		public CmsContentInfo(Asn1EnvelopedData envelopedData) : base(
			new Asn1ObjectIdentifier(EnvelopedDataOid),
			new Asn1TaggedValue<Asn1EnvelopedData>(0, envelopedData))
		{
		}
		public CmsContentInfo(Asn1AuthEnvelopedData envelopedData) : base(
			new Asn1ObjectIdentifier(AuthEnvelopedDataOid),
			new Asn1TaggedValue<Asn1AuthEnvelopedData>(0, envelopedData))
		{
		}
		public CmsContentInfo(PkiData pkiData) : base(
			new Asn1ObjectIdentifier(PkiDataOid),
			new Asn1TaggedValue<PkiData>(0, pkiData))
		{
		}

		/// <summary>
		/// Each OID property creates a new OidSlim on every access.
		/// </summary>
		public static OidSlim DataOid => new OidSlim("1.2.840.113549.1.7.1", false);

		public static OidSlim SignedDataOid => new OidSlim("1.2.840.113549.1.7.2", false);

		public static OidSlim EnvelopedDataOid => new OidSlim("1.2.840.113549.1.7.3", false);

		public static OidSlim AuthEnvelopedDataOid => new OidSlim("1.2.840.113549.1.9.16.1.23", false);

		public static OidSlim SigendAndEnvelopedDataOid => new OidSlim("1.2.840.113549.1.7.4", false);

		public static OidSlim DigestDataOid => new OidSlim("1.2.840.113549.1.7.5", false);

		public static OidSlim EncryptedDataOid => new OidSlim("1.2.840.113549.1.7.6", false);

		public static OidSlim PkiDataOid => new OidSlim("1.3.6.1.5.5.7.12.2", false);

		/// <summary>
		/// Every constructor shown puts the OID first, so this cast relies on item 0 always being
		/// an identifier.
		/// </summary>
		public OidSlim ContentType => ((Asn1ObjectIdentifier)Items[0]).Value;

		/// <summary>
		/// Returns the value inside the [0] tag, or null when the sequence holds only the OID.
		/// </summary>
		public Asn1Object Content
			=> (Items.Count > 1)
			? ((IAsn1TaggedValue)Items[1]).Value
			: null;

		/// <summary>
		/// Examples: (oid, null, true) gives the OID and an empty tagged stream; (oid, data, any)
		/// gives the OID and a tagged stream over data; (oid, null, false) gives the OID alone.
		/// </summary>
		static IEnumerable<Asn1Object> Build(OidSlim contentOid, byte[] data, bool waitForContent = false)
		{
			yield return new Asn1ObjectIdentifier(contentOid);
			if (data == null && waitForContent)
			{
				yield return new Asn1TaggedValue<Asn1StreamingOctetString>(0, new Asn1StreamingOctetString());
			}
			else if (data != null)
			{
				yield return new Asn1TaggedValue<Asn1StreamingOctetString>(0, new Asn1StreamingOctetString(data));
			}
		}
		private static IEnumerable<Asn1Object> ReadElements(
			BinaryReader reader)
		{
			var contentIdentifier = new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.AllowDefault);
			yield return contentIdentifier;
			// The content is required when parsing and must carry a tag, as Tagged validation
			// demands. The factory receives the identifier read just before it.
			yield return Asn1Factory.Create(contentIdentifier, reader, Asn1IdentifierValidation.Tagged);
		}
	}
}
