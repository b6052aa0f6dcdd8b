using System;
using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	///   Describes the ASN.1 structure of <see cref="AttributeTypeAndValue"/>.
	/// </summary>
	public class Asn1X509SubjectAlternativeNameAttribute : Asn1Sequence
	{
		/// <summary>
		/// Object identifier of the subject alternative name extension, written as the type of
		/// every instance built from general names.
		/// </summary>
		private static readonly OidSlim DefaultIdentifier = new OidSlim("2.5.29.17");

		/// <summary>
		/// Lazy so the inner general names are only parsed from the octet string when Names is
		/// first read.
		/// </summary>
		private readonly Lazy<Asn1GeneralNames> _Names;

		/// <summary>
		/// Creates a new <see cref="Asn1X509SubjectAlternativeNameAttribute"/>.
		/// </summary>
		/// <param name="reader">A <see cref="BinaryReader"/> containing a valid ASN.1 structure.</param>
		/// <param name="mode">The mode in which to read.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langword="null" />.</exception>
		/// <exception cref="InvalidOperationException"><paramref name="reader"/> does not contain a valid <see cref="AttributeTypeAndValue"/>.</exception>
		public Asn1X509SubjectAlternativeNameAttribute(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict)
			: base(reader, mode)
		{
			// type: https://tools.ietf.org/html/rfc5280#section-4.1.1.2
			ObjectIdentifier = Register(outerReader => new Asn1ObjectIdentifier(outerReader));

			// value: https://tools.ietf.org/html/rfc5280#section-4.1.2.4
			// value: https://tools.ietf.org/html/rfc5280#section-4.2.1.6
			_Names = Register<Asn1OctetString, Asn1GeneralNames>(
				outerReader => new Asn1OctetString(outerReader),
				s => new Asn1GeneralNames(new BinaryReader(new MemoryStream(((Asn1BitString)s).GetValue())))
			);

			// Freezing after both registrations fixes the element order as type first, then value,
			// which is the order the sequence is read and written in.
			Freeze();
		}

		/// <summary>
		/// Creates a new <see cref="Asn1X509SubjectAlternativeNameAttribute"/>.
		/// </summary>
		/// <param name="generalNames">The <see cref="Asn1GeneralName"/>s to include.</param>
		public Asn1X509SubjectAlternativeNameAttribute(Asn1GeneralNames generalNames)
		{
			// type: https://tools.ietf.org/html/rfc5280#section-4.1.1.2
			ObjectIdentifier = Register(new Asn1ObjectIdentifier(DefaultIdentifier));

			// value: https://tools.ietf.org/html/rfc5280#section-4.1.2.4
			// value: https://tools.ietf.org/html/rfc5280#section-4.2.1.6
			_Names = Register<Asn1OctetString, Asn1GeneralNames>(
				new Asn1OctetString(generalNames.Save()),
				s =>
					new Asn1GeneralNames(new BinaryReader(new MemoryStream(((Asn1BitString)s).GetValue())))
			);

			// Same order as the reading constructor, so a built attribute encodes to the layout
			// that constructor reads back.
			Freeze();
		}

		/// <summary>
		///   The identifier indicating the type of <see cref="Names"/>.
		/// </summary>
		/// <value>
		///   The identifier indicating the type of <see cref="Names"/>.
		/// </value>
		public Asn1ObjectIdentifier ObjectIdentifier { get; }

		/// <summary>
		/// The <see cref="Asn1GeneralNames"/> in this attribute.
		/// </summary>
		/// <value>
		/// The <see cref="Asn1GeneralNames"/> in this attribute.
		/// </value>
		public Asn1GeneralNames Names => _Names.Value;
	}
}
