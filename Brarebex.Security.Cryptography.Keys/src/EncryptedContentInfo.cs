/*
 * Represents an ASN.1 sequence made of a content-type OID, an encryption algorithm identifier and
 * optional encrypted bytes tagged [0]. Every constructor fills Items first and then runs
 * AnalyzeContent, which copies those items into the typed properties.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys {
	public class EncryptedContentInfo
		: Asn1Sequence {

		/// <summary>
		/// Both building constructors write this fixed content type; the reader constructor keeps
		/// whatever OID the input holds.
		/// </summary>
		private static readonly Asn1ObjectIdentifier ObjectIdentifier = new Asn1ObjectIdentifier(new OidSlim("1.2.840.113549.1.7.1"));

		public EncryptedContentInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Oid)
			: base(reader, ReadElements, mode) {
			AnalyzeContent();
		}

		public EncryptedContentInfo(Asn1AlgorithmIdentifier algorithm, byte[] encryptedContent)
			: base(new Asn1Object[] {
				ObjectIdentifier,
				algorithm,
				new Asn1ImplicitTaggedValue<Asn1StreamingOctetString>(0, new Asn1StreamingOctetString(encryptedContent))
			}) {
			AnalyzeContent();
		}

		/// <summary>
		/// Builds the same three elements but with an empty octet string, so Content is set rather
		/// than left null.
		/// </summary>
		public EncryptedContentInfo(Asn1AlgorithmIdentifier algorithm)
			: base(new Asn1Object[] {
				ObjectIdentifier,
				algorithm,
				new Asn1ImplicitTaggedValue<Asn1StreamingOctetString>(0, new Asn1StreamingOctetString())
			}) {
			AnalyzeContent();
		}

		private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader) {
			yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Oid);
			yield return Asn1AlgorithmIdentifier.Read(reader);
			// The content element is optional, so a sequence read from a stream may hold only two
			// items.
			if(Asn1Optional.Read(
				reader,
				new Asn1ImplicitTaggedValueFactory<Asn1StreamingOctetString>(0),
				out Asn1OctetString content)) {
				yield return content;
			}
		}

		private void AnalyzeContent() {
			ContentType = (Asn1ObjectIdentifier)Items[0];
			// Throws InvalidCastException if the algorithm element is not an EncryptionIdentifier,
			// whether it was read or passed in.
			Algorithm = (EncryptionIdentifier)Items[1];

			if(Items.Count < 3) return;

			var innerContent = Items[2];
			// A [0]-tagged wrapper is unwrapped, and a bare streaming octet string is taken as is;
			// any other type throws NotSupportedException.
			Content = innerContent switch {
				Asn1ImplicitTaggedValue<Asn1StreamingOctetString> c => c.Content,
				Asn1StreamingOctetString o => o,
				_ => throw new System.NotSupportedException($"The type {innerContent.GetType().FullName} is not supported."),
			};
		}

		public Asn1ObjectIdentifier ContentType { get; set; }
		public EncryptionIdentifier Algorithm { get; set; }
		public Asn1StreamingOctetString Content { get; set; }
	}
}
