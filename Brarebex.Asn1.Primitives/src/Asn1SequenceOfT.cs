using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Asn1.Primitives
{
	/// <summary>
	/// Represents a generic sequence
	/// </summary>
	[Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
	public class Asn1Sequence<T> : Asn1Object
		where T : Asn1Object
	{
		/// <summary>
		/// This is set only by the constructors that take items; after a read, Length falls back to
		/// the header length.
		/// </summary>
		private readonly Length? _CalculatedLength;

		public IReadOnlyList<T> Items => _Items;
		public override Length Length => _CalculatedLength ?? base.Length;
		private static readonly Identifier _DefaultIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence);
		private readonly List<T> _Items = new List<T>();

		/// <summary>
		/// Initializes a new sequence to be saved with the passed items.
		/// </summary>
		public Asn1Sequence(IEnumerable<T> items) : base(_DefaultIdentifier, default)
		{
			_Items.AddRange(items);
			_CalculatedLength = GetLength();
		}

		private Length GetLength()
		{
			int length = 0;

			foreach (var item in _Items)
			{
				// Any indefinite-form item makes the whole sequence indefinite, so the loop stops
				// early.
				if (item.IsIndefiniteForm)
					return new Length((int?)null);

				// An item with no known byte count adds zero. For example, items of 2, 4 and null
				// bytes give 6.
				length += item.GetByteCount() ?? 0;
			}

			return new Length(length);
		}

		/// <summary>
		/// Initializes a new sequence to be saved with the passed items.
		/// </summary>
		public Asn1Sequence(params T[] items) : this((IEnumerable<T>)items) { }

		/// <summary>
		/// Initializes a new sequence from the reader.
		/// </summary>
		public Asn1Sequence(BinaryReader reader, Func<BinaryReader, T> elementFactory) : base(reader, mode: Asn1IdentifierValidation.Validate)
		{
			// The infinite generator depends on ReadElements to stop once the bounded length or a
			// terminator is reached.
			_Items = reader.ReadElements(Length, binaryReader => ReadElements(binaryReader, elementFactory))
				.ToList();
		}

		private static IEnumerable<T> ReadElements(BinaryReader binaryReader, Func<BinaryReader, T> elementFactory)
		{
			while (true)
			{
				// This never ends by itself; the caller decides when to stop pulling elements.
				yield return elementFactory(binaryReader);
			}
		}

		protected override Length? ExpectedLength => default;

		/// <summary>
		/// Saves the specified writer to output stream.
		/// </summary>
		protected override void SaveInternal(BinaryWriter writer)
		{
			foreach (var item in Items)
			{
				item.Save(writer);
			}

			//save a terminator if we indefinitely read the items from the stream
			if (Length.Value is null)
				Asn1Terminator.Default.Save(writer);
		}
	}
}
