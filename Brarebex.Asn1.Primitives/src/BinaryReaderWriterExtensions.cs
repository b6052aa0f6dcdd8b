using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Brarebex.Asn1.Primitives
{
	public static class BinaryReaderWriterExtensions
	{
		/// <summary>Reads a seven bit encoded <see cref="int" />.</summary>
		/// <param name="reader">The reader.</param>
		/// <exception cref="System.ArgumentNullException">reader</exception>
		public static int ReadSevenBitEncodedInt32(this BinaryReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			const int BitsPerEntry = 7;
			const byte ContinueMask = 0x80;
			const byte ValueMask = 0x7F;

			byte b;
			int result = 0;
			do
			{
				b = reader.ReadByte();
				// Groups come most significant first. Example: 0x81 0x00 gives (1 << 7) | 0 = 128.
				// Byte count is not limited; beyond five bytes, high bits are shifted out.
				result <<= BitsPerEntry;
				result |= b & ValueMask;
			}
			while ((b & ContinueMask) == ContinueMask);

			return result;
		}

		/// <summary>
		/// Writes an integer using a seven bit encoding scheme.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="number">The number.</param>
		/// <exception cref="System.ArgumentNullException">writer</exception>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static void WriteSevenBitEncoded(this BinaryWriter writer, int number)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}

			const byte ContinueMask = 0x80;
			const byte ValueMask = 0x7F;

			// int is referred to as int32 and is always represented via four bytes.
			byte[] result = new byte[5];
			// Filled from the end so the most significant group is written first. Index 4 holds
			// the last byte, which has no continue bit.
			int resultIndex = 4;

			// The do-while always writes at least one byte, so zero is written as 0x00. Example:
			// 128 writes 0x81 0x00, which the reader decodes back to 128.
			do
			{
				byte b = (byte)(number & ValueMask);
				number >>= 7;

				if (resultIndex < 4)
				{
					b |= ContinueMask;
				}

				result[resultIndex] = b;
				resultIndex--;
			}
			while (number > 0);

			writer.Write(result, resultIndex + 1, 4 - resultIndex);
		}

		/// <summary>
		/// Wraps the given reader instance in a bounded reader which doesn't go beyond the given length.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="length">The length.</param>
		public static BoundedBinaryReader CreateBoundedReader(this BinaryReader reader, Length length)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			// The bounded reader shares the base stream, so reads through either move the same
			// position.
			return new BoundedBinaryReader(reader.BaseStream, length.Value);
		}

		/// <summary>Peeks the identifier of the decoupled element.</summary>
		/// <param name="reader">The sender.</param>
		public static Identifier PeekIdentifier(this BinaryReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			return reader.PeekData(() => new Identifier(reader));
		}

		public static bool TryPeekIdentifier(this BinaryReader reader, out Identifier identifier)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			// An exhausted bounded reader reports false without touching the stream; any other
			// reader always attempts a read.
			if (reader is BoundedBinaryReader boundedReader && !boundedReader.HasData)
			{
				identifier = default;
				return false;
			}
			else
			{
				identifier = reader.PeekData(() => new Identifier(reader));
				return true;
			}
		}

		public static Asn1ObjectIdentifier PeekNestedObjectIdentifier(this BinaryReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			// Reads past the outer element's identifier and length to the first nested identifier,
			// then rewinds.
			return reader.PeekData(
				() =>
				{
					// Skip identifier and length.
					new Identifier(reader);
					new Length(reader);

					return new Asn1ObjectIdentifier(reader);
				});
		}

		private static T PeekData<T>(this BinaryReader reader, Func<T> peekFunction)
		{
			long oldPosition = reader.BaseStream.Position;
			T peeked = peekFunction();
			// Seeking back by the distance read restores the old position, so the stream must be
			// seekable.
			reader.BaseStream.Seek(oldPosition - reader.BaseStream.Position, SeekOrigin.Current);

			return peeked;
		}

		public static T ReadElement<T>(this BoundedBinaryReader reader, Length length, Func<BinaryReader, T> itemFactory)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			if (itemFactory == null)
			{
				throw new ArgumentNullException(nameof(itemFactory));
			}

			// With a definite length, elements are read only while bytes remain. With an
			// indefinite length, the end-of-contents element (universal primitive tag 0) ends the
			// data. Either way, default is returned when nothing is read.
			if (length.Value.HasValue)
			{
				if (reader.HasData)
				{
					return itemFactory(reader);
				}
			}
			else
			{
				Identifier identifier = reader.PeekIdentifier();

				// The first non-container primitive element is used to determine the end of data.
				if (identifier != _TerminatorIdentifier)
				{
					return itemFactory(reader);
				}

				// The terminator is consumed so the caller continues after it.
				new Asn1Terminator(reader, Asn1IdentifierValidation.Validate);
			}

			return default;
		}

		public static IEnumerable<T> ReadElements<T>(this BinaryReader reader, Length length, Func<BinaryReader, IEnumerable<T>> readElements)
			where T : Asn1Object
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}

			if (readElements == null)
			{
				throw new ArgumentNullException(nameof(readElements));
			}

			using (BoundedBinaryReader boundedReader = reader.CreateBoundedReader(length))
			{
				Func<bool> hasAllDataBeenRead;
				if (length.Value.HasValue)
				{
					hasAllDataBeenRead = () => !boundedReader.HasData;
				}
				else
				{
					hasAllDataBeenRead = () =>
					{
						Identifier identifier = reader.PeekIdentifier();

						// The first non-container primitive element is used to determine the end of data.
						if (identifier != _TerminatorIdentifier)
						{
							return false;
						}

						new Asn1Terminator(reader, Asn1IdentifierValidation.Validate);
						return true;
					};
				}

				// ToList runs the whole read inside the using, while the bounded reader the checks
				// capture is still in scope.
				return ReadElementsInternal(reader, readElements, hasAllDataBeenRead).ToList();
			}
		}

		private static IEnumerable<T> ReadElementsInternal<T>(BinaryReader reader, Func<BinaryReader, IEnumerable<T>> readElements, Func<bool> hasAllDataBeenRead)
			where T : Asn1Object
		{
			using (IEnumerator<T> enumerator = readElements(reader).GetEnumerator())
			{
				// The end check runs before MoveNext, so no element is parsed past the bound or
				// the terminator.
				while (!hasAllDataBeenRead() && enumerator.MoveNext())
				{
					yield return enumerator.Current;
				}
			}
		}

		private static readonly Identifier _TerminatorIdentifier
			= new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 0);
	}
}
