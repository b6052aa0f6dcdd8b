/*
 * Abstract base for time values that are held as visible strings, where each subclass exposes its
 * parsed DateTimeOffset. Shared helpers read single decimal digits from the string and throw
 * exceptions for bad input.
 */
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
	public abstract class Asn1Time : Asn1VisibleString
	{
		public abstract System.DateTimeOffset TypedValue { get; }

		/// <nodoc />
		protected Asn1Time(string value)
			: base(value)
		{
		}

		/// <nodoc />
		protected Asn1Time(string value, Identifier identifier)
			: base(value, identifier)
		{
		}

		/// <nodoc />
		protected Asn1Time(IReadOnlyList<Asn1VisibleString> childItems)
			: base(childItems)
		{
		}

		protected Asn1Time(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
			: base(reader, mode)
		{
		}

		private protected static void ThrowInvalidValueException()
		{
			throw new Asn1Exception($"The date has an invalid format.");
		}

		private protected static int GetDigit(string value, int index)
		{
			if (!TryGetDigit(value, index, out int result))
			{
				// A non-digit throws ArgumentException naming the char, not the Asn1Exception from
				// ThrowInvalidValueException.
				ThrowInvalidDigitException(value[index]);
			}

			return result;
		}

		private protected static bool TryGetDigit(string value, int index, out int result)
		{
			// Subtracting '0' maps '0'..'9' to 0..9, so '7' gives 7, while ':' gives 10 and '/'
			// gives -1, and the check below rejects both.
			result = value[index] - '0';
			return (result >= 0) && !(result > 9);
		}

		private static void ThrowInvalidDigitException(char c)
		{
			throw new System.ArgumentException($"The char {c} is not a digit.");
		}
	}
}
