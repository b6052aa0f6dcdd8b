using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Brarebex.Asn1.Primitives
{
	/// <summary>
	/// Universal constructed tag 16, the same tag as a plain sequence.
	/// </summary>
	[Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class Asn1TaggedAttribute : Asn1Sequence
	{
		private readonly Lazy<int> _BodyPartId;

		private readonly Lazy<IReadOnlyList<Asn1Object>> _AttributeValues;

		private static readonly Asn1Factory<Asn1UnknownObject>[] _ParserFactories =
			{
				Asn1Factory<Asn1UnknownObject>.Default,
			};

		/// <summary>Initializes a new instance of the <see cref="Asn1TaggedAttribute"/> class.</summary>
		/// <param name="reader">The binary reader.</param>
		/// <param name="mode">The identifier validation mode.</param>
		public Asn1TaggedAttribute(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
			: base(reader, mode)
		{
			// The three fields are read from the stream in order: body part integer, attribute
			// type, then the value set.
			_BodyPartId = Register(
				new Asn1Integer(reader, Asn1IdentifierValidation.Validate),
				bodyPartId => (int)bodyPartId.Value);
			AttributeType = Register(new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Validate)).Value;
			// The set's element factory is chosen by AttributeType, so the identifier must already
			// be read.
			_AttributeValues = Register(
				new Asn1Set(reader, Asn1Factory.Get(AttributeType), Asn1IdentifierValidation.Validate),
				attrValues => attrValues.Items);

			// Freeze comes after every child is registered.
			Freeze();
		}

		/// <summary>Initializes a new instance of the <see cref="Asn1TaggedAttribute"/> class.</summary>
		/// <param name="bodyPartId">The body part id.</param>
		/// <param name="attributeType">The attribute type OID.</param>
		/// <param name="attributeValues">The attribute values.</param>
		public Asn1TaggedAttribute(int bodyPartId, OidSlim attributeType, Asn1Object[] attributeValues)
		{
			// Registration order must match the order the reading constructor parses, so both
			// produce the same encoding.
			Register(new Asn1Integer(bodyPartId));
			Register(new Asn1ObjectIdentifier(attributeType));
			Register(new Asn1Set(attributeValues));

			Freeze();

			// The values are already known here, so the Lazy only returns them and needs no
			// locking.
			_BodyPartId = new Lazy<int>(() => bodyPartId, LazyThreadSafetyMode.None);
			AttributeType = attributeType;
			_AttributeValues = new Lazy<IReadOnlyList<Asn1Object>>(() => attributeValues, LazyThreadSafetyMode.None);
		}

		/// <summary>Gets the body part id.</summary>
		public int BodyPartId => this._BodyPartId.Value;

		/// <summary>Gets the attribute type.</summary>
		public OidSlim AttributeType { get; }

		/// <summary>Gets the attribute values.</summary>
		public IReadOnlyList<Asn1Object> AttributeValues => this._AttributeValues.Value;
	}
}
