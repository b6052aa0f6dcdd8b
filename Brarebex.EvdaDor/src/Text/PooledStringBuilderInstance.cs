/*
 * Wraps one StringBuilder taken from the shared PooledStringBuilder pool so callers can build text
 * inside a using block and give it back on Dispose. The parameterless constructor borrows the
 * pooled object and caches its Builder. Every other member forwards to that cached builder.
 * Dispose hands the pooled object back through Free, which keeps it only while its capacity is at
 * most 1024. Read the text with ToString before Dispose, because ToString here does not free.
 * Because this is a struct, copies share the same borrowed builder, so the first Dispose of any
 * copy releases it for all of them.
 */
using System;
using System.Text;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	///		Represents a pooled <see cref="StringBuilder" /> that can be disposed.
	/// </summary>
	public readonly struct PooledStringBuilderInstance : IDisposable
	{
		/// <summary>
		/// Pooled object borrowed in the constructor and kept so Dispose can return it; it is null
		/// in a default value of the struct, because default skips the parameterless constructor.
		/// </summary>
		private readonly PooledStringBuilder _PooledStringBuilder;

		/// <summary>
		/// Cached reference to the same object as _PooledStringBuilder.Builder, so each proxy call
		/// reads one field.
		/// </summary>
		private readonly StringBuilder _StringBuilder;

		/// <summary>
		///		Initializes a new instance of <see cref="PooledStringBuilderInstance" />.
		/// </summary>
		public PooledStringBuilderInstance()
		{
			// Takes an instance from the static pool; Free clears a builder before pooling it, so
			// a reused builder starts empty.
			_PooledStringBuilder = PooledStringBuilder.GetInstance();
			_StringBuilder = _PooledStringBuilder.Builder;
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object[])" />
		public PooledStringBuilderInstance AppendLineFormat(string text, params object[] args)
		{
			// Formats first and then appends the line terminator, so AppendLineFormat("{0}-{1}",
			// 1, 2) adds "1-2" followed by Environment.NewLine.
			AppendFormat(text, args);
			AppendLine();
			// Returns a copy of this struct rather than the StringBuilder; the copy points at the
			// same builder, so chained calls keep writing the same text and can still end with
			// Dispose.
			return this;
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object)" />
		public PooledStringBuilderInstance AppendLineFormat(string text, object arg0)
		{
			// The one-argument overload avoids allocating a params array; a format item above {0}
			// makes AppendFormat throw FormatException.
			AppendFormat(text, arg0);
			AppendLine();
			return this;
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object, object)" />
		public PooledStringBuilderInstance AppendLineFormat(string text, object arg0, object arg1)
		{
			// Two-argument form, in which only the items {0} and {1} are valid.
			AppendFormat(text, arg0, arg1);
			AppendLine();
			return this;
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object, object, object)" />
		public PooledStringBuilderInstance AppendLineFormat(string text, object arg0, object arg1, object arg2)
		{
			AppendFormat(text, arg0, arg1, arg2);
			AppendLine();
			return this;
		}

		/// <inheritdoc cref="object.ToString()" />
		public override string ToString()
		{
			// Reads the text without releasing the builder; unlike
			// PooledStringBuilder.ToStringAndFree, Dispose is still needed afterwards.
			return _StringBuilder.ToString();
		}

		/// <inheritdoc cref="IDisposable.Dispose" />
		public void Dispose()
		{
			// Free clears the builder and returns it to the pool only if its capacity is at most
			// 1024, so a builder grown to 2048 is left out of the pool. After this call the
			// builder may be handed to another caller, so neither this value nor any copy of it
			// should be used again.
			_PooledStringBuilder.Free();
		}

		#region Proxy

		/// <inheritdoc cref="StringBuilder.Capacity" />
		public int Capacity
		{
			get => _StringBuilder.Capacity;
			// Raising capacity above 1024 keeps the builder out of the pool at Dispose; a value
			// below Length makes StringBuilder throw ArgumentOutOfRangeException.
			set => _StringBuilder.Capacity = value;
		}

		/// <inheritdoc cref="StringBuilder.MaxCapacity" />
		public int MaxCapacity => _StringBuilder.MaxCapacity;

		/// <inheritdoc cref="StringBuilder.EnsureCapacity" />
		public int EnsureCapacity(int capacity)
		{
			// Grows the capacity to at least the requested value and returns the resulting
			// capacity; the same 1024 limit on pooling applies.
			return _StringBuilder.EnsureCapacity(capacity);
		}

		/// <inheritdoc cref="StringBuilder.ToString(int, int)" />
		public string ToString(int startIndex, int length)
		{
			// Reads a substring without freeing; startIndex plus length must stay within Length.
			return _StringBuilder.ToString(startIndex, length);
		}

		/// <inheritdoc cref="StringBuilder.Clear" />
		public StringBuilder Clear()
		{
			// Empties the text but keeps the borrowed builder; the raw StringBuilder is returned,
			// not this wrapper.
			return _StringBuilder.Clear();
		}

		/// <inheritdoc cref="StringBuilder.Length" />
		public int Length
		{
			get => _StringBuilder.Length;
			// Setting a smaller value truncates the text, and a larger value pads it with null
			// characters.
			set => _StringBuilder.Length = value;
		}

		/// <inheritdoc cref="StringBuilder.this[int]" />
		public char this[int index]
		{
			get => _StringBuilder[index];
			// Allowed on a readonly struct because it writes through the builder reference, not to
			// a field of the struct; the index must be below Length.
			set => _StringBuilder[index] = value;
		}

		/// <inheritdoc cref="StringBuilder.Append(char, int)" />
		public StringBuilder Append(char value, int repeatCount)
		{
			// Appends value repeatCount times, so ('-', 3) adds "---". The raw StringBuilder is
			// returned, so further chained calls bypass this wrapper's AppendLineFormat and
			// Dispose.
			return _StringBuilder.Append(value, repeatCount);
		}

		/// <inheritdoc cref="StringBuilder.Append(char[], int, int)" />
		public StringBuilder Append(char[] value, int startIndex, int charCount)
		{
			// Copies charCount characters of the array, starting at startIndex.
			return _StringBuilder.Append(value, startIndex, charCount);
		}

		/// <inheritdoc cref="StringBuilder.Append(string)" />
		public StringBuilder Append(string value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(string, int, int)" />
		public StringBuilder Append(string value, int startIndex, int count)
		{
			return _StringBuilder.Append(value, startIndex, count);
		}

		/// <inheritdoc cref="StringBuilder.AppendLine()" />
		public StringBuilder AppendLine()
		{
			// Every AppendLineFormat overload calls this to add the line terminator.
			return _StringBuilder.AppendLine();
		}

		/// <inheritdoc cref="StringBuilder.AppendLine(string)" />
		public StringBuilder AppendLine(string value)
		{
			return _StringBuilder.AppendLine(value);
		}

		/// <inheritdoc cref="StringBuilder.CopyTo(int, char[], int, int)" />
		public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
		{
			// Copies count characters from sourceIndex into destination at destinationIndex,
			// leaving the builder unchanged.
			_StringBuilder.CopyTo(sourceIndex, destination, destinationIndex, count);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, string, int)" />
		public StringBuilder Insert(int index, string value, int count)
		{
			// Inserts count copies of value at index, so Insert(0, "ab", 2) puts "abab" in front.
			return _StringBuilder.Insert(index, value, count);
		}

		/// <inheritdoc cref="StringBuilder.Remove(int, int)" />
		public StringBuilder Remove(int startIndex, int length)
		{
			// Removes length characters starting at startIndex and shifts the rest left.
			return _StringBuilder.Remove(startIndex, length);
		}

		/// <inheritdoc cref="StringBuilder.Append(bool)" />
		public StringBuilder Append(bool value)
		{
			// Without these typed overloads, value-type arguments would bind to Append(object) and
			// be boxed.
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(sbyte)" />
		public StringBuilder Append(sbyte value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(byte)" />
		public StringBuilder Append(byte value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(char)" />
		public StringBuilder Append(char value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(short)" />
		public StringBuilder Append(short value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(int)" />
		public StringBuilder Append(int value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(long)" />
		public StringBuilder Append(long value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(float)" />
		public StringBuilder Append(float value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(double)" />
		public StringBuilder Append(double value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(decimal)" />
		public StringBuilder Append(decimal value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(ushort)" />
		public StringBuilder Append(ushort value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(uint)" />
		public StringBuilder Append(uint value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(ulong)" />
		public StringBuilder Append(ulong value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(object)" />
		public StringBuilder Append(object value)
		{
			// Appends the result of value.ToString(); a null value appends nothing.
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Append(char[])" />
		public StringBuilder Append(char[] value)
		{
			return _StringBuilder.Append(value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, string)" />
		public StringBuilder Insert(int index, string value)
		{
			// The Insert overloads from here on mirror the typed Append ones and place the text at
			// index, which may range from 0 to Length.
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, bool)" />
		public StringBuilder Insert(int index, bool value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, sbyte)" />
		public StringBuilder Insert(int index, sbyte value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, byte)" />
		public StringBuilder Insert(int index, byte value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, short)" />
		public StringBuilder Insert(int index, short value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, char)" />
		public StringBuilder Insert(int index, char value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, char[])" />
		public StringBuilder Insert(int index, char[] value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, char[], int, int)" />
		public StringBuilder Insert(int index, char[] value, int startIndex, int charCount)
		{
			return _StringBuilder.Insert(index, value, startIndex, charCount);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, int)" />
		public StringBuilder Insert(int index, int value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, long)" />
		public StringBuilder Insert(int index, long value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, float)" />
		public StringBuilder Insert(int index, float value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, double)" />
		public StringBuilder Insert(int index, double value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, decimal)" />
		public StringBuilder Insert(int index, decimal value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, ushort)" />
		public StringBuilder Insert(int index, ushort value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, uint)" />
		public StringBuilder Insert(int index, uint value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, ulong)" />
		public StringBuilder Insert(int index, ulong value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.Insert(int, object)" />
		public StringBuilder Insert(int index, object value)
		{
			return _StringBuilder.Insert(index, value);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object)" />
		public StringBuilder AppendFormat(string format, object arg0)
		{
			// AppendLineFormat calls these AppendFormat overloads before it adds the line
			// terminator.
			return _StringBuilder.AppendFormat(format, arg0);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object, object)" />
		public StringBuilder AppendFormat(string format, object arg0, object arg1)
		{
			return _StringBuilder.AppendFormat(format, arg0, arg1);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object, object, object)" />
		public StringBuilder AppendFormat(string format, object arg0, object arg1, object arg2)
		{
			return _StringBuilder.AppendFormat(format, arg0, arg1, arg2);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(string, object[])" />
		public StringBuilder AppendFormat(string format, params object[] args)
		{
			// This overload is chosen when there are more than three arguments or an explicit
			// array is passed.
			return _StringBuilder.AppendFormat(format, args);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(IFormatProvider, string, object)" />
		public StringBuilder AppendFormat(IFormatProvider provider, string format, object arg0)
		{
			// The provider-taking forms format with the given culture, for example its decimal
			// separator; no AppendLineFormat overload takes a provider.
			return _StringBuilder.AppendFormat(provider, format, arg0);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(IFormatProvider, string, object, object)" />
		public StringBuilder AppendFormat(IFormatProvider provider, string format, object arg0, object arg1)
		{
			return _StringBuilder.AppendFormat(provider, format, arg0, arg1);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(IFormatProvider, string, object, object, object)" />
		public StringBuilder AppendFormat(IFormatProvider provider, string format, object arg0, object arg1, object arg2)
		{
			return _StringBuilder.AppendFormat(provider, format, arg0, arg1, arg2);
		}

		/// <inheritdoc cref="StringBuilder.AppendFormat(IFormatProvider, string, object[])" />
		public StringBuilder AppendFormat(IFormatProvider provider, string format, params object[] args)
		{
			return _StringBuilder.AppendFormat(provider, format, args);
		}

		/// <inheritdoc cref="StringBuilder.Replace(string, string)" />
		public StringBuilder Replace(string oldValue, string newValue)
		{
			// Replaces every occurrence of oldValue; an empty oldValue makes StringBuilder throw
			// ArgumentException.
			return _StringBuilder.Replace(oldValue, newValue);
		}

		/// <inheritdoc cref="StringBuilder.Equals(StringBuilder)" />
		public bool Equals(StringBuilder sb)
		{
			// Compares two builders, not two wrappers; this struct does not override
			// object.Equals.
			return _StringBuilder.Equals(sb);
		}

		/// <inheritdoc cref="StringBuilder.Replace(string, string, int, int)" />
		public StringBuilder Replace(string oldValue, string newValue, int startIndex, int count)
		{
			// Limits the replacement to the count characters starting at startIndex.
			return _StringBuilder.Replace(oldValue, newValue, startIndex, count);
		}

		/// <inheritdoc cref="StringBuilder.Replace(char, char)" />
		public StringBuilder Replace(char oldChar, char newChar)
		{
			return _StringBuilder.Replace(oldChar, newChar);
		}

		/// <inheritdoc cref="StringBuilder.Replace(char, char, int, int)" />
		public StringBuilder Replace(char oldChar, char newChar, int startIndex, int count)
		{
			return _StringBuilder.Replace(oldChar, newChar, startIndex, count);
		}
		#endregion
	}
}
