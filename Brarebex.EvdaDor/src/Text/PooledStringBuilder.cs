using System;
using System.Text;

using Brarebex.IO;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	/// Stores a fixed number of <see cref="StringBuilder"/> instances that can
	/// be reused to reduce the GC load. Instances have to be allocated with
	/// <see cref="GetInstance"/>.
	/// </summary>
	public class PooledStringBuilder
	{
		/// <summary>
		/// A single shared pool of 32 instances is used by GetInstance.
		/// </summary>
		private static readonly Pool<PooledStringBuilder> Instance = CreatePool(32);

		/// <summary>
		/// Each instance remembers the pool it came from so that Free returns it there.
		/// </summary>
		private readonly Pool<PooledStringBuilder> _Pool;

		/// <summary>
		/// References the contained <see cref="StringBuilder"/>.
		/// </summary>
		public readonly StringBuilder Builder = new StringBuilder();

		private PooledStringBuilder(Pool<PooledStringBuilder> pool)
		{
			_Pool = pool;
		}

		/// <summary>
		/// Gets the character count.
		/// </summary>
		public int Length => Builder.Length;

		/// <summary>
		/// Frees <see cref="Builder"/> and reduces the garbage colletion load.
		/// </summary>
		public void Free()
		{
			// Free clears the builder, so content must be read before calling it. Once an instance
			// is back in the pool it must not be used again.
			StringBuilder sb = Builder;

			// Do not mark large instances to for reuse.
			if (sb.Capacity <= 1024)
			{
				// Builders whose capacity has grown above 1024 characters are not returned to the
				// pool, so large buffers can be garbage collected instead of being kept alive.
				sb.Clear();
				_Pool.Free(this);
			}
		}

		/// <summary>
		/// Gets the content of borrowed <see cref="Builder"/> as <see cref="string"/>.
		/// </summary>
		/// <returns>Content of borrowed <see cref="Builder"/> as <see cref="string"/>.</returns>
		[Obsolete("Consider calling ToStringAndFree instead.", true)]
		public string ToString()
		{
			return Builder.ToString();
		}

		/// <summary>
		/// Gets the content of borrowed <see cref="Builder"/> as <see cref="string"/> and free it.
		/// </summary>
		/// <returns>Content of borrowed <see cref="Builder"/> as <see cref="string"/>.</returns>
		public string ToStringAndFree()
		{
			// The string is read before Free clears the builder; changing this order would return
			// an empty result.
			string result = Builder.ToString();
			Free();
			return result;
		}

		/// <summary>
		/// Gets the content of borrowed <see cref="Builder"/> as <see cref="string"/> and free it.
		/// </summary>
		/// <param name="startIndex">The starting position of the substring in this instance.</param>
		/// <param name="length">The number of characters in the substring.</param>
		/// <returns>
		/// A string whose value is the substring of length <paramref name="length"/> that begins
		/// at <paramref name="startIndex"/> in this instance.
		/// </returns>
		public string ToStringAndFree(int startIndex, int length)
		{
			// The substring is read before Free clears the builder.
			string result = Builder.ToString(startIndex, length);
			Free();
			return result;
		}

		/// <summary>
		/// Create a new <see cref="Pool{T}"/> of the given <paramref name="size"/>.
		/// </summary>
		/// <param name="size">Number to allocate.</param>
		/// <returns><see cref="PooledStringBuilder"/> <see cref="Pool{T}"/>.</returns>
		public static Pool<PooledStringBuilder> CreatePool(int size = 32)
		{
			// The pool variable is captured by the factory lambda, so it must be assigned before
			// the factory first runs; each new instance then refers back to this same pool.
			Pool<PooledStringBuilder> pool = null;
			pool = new Pool<PooledStringBuilder>(
				() => new PooledStringBuilder(pool),
				size);
			return pool;
		}

		/// <summary>
		/// Returns <see cref="PooledStringBuilder"/> from <see cref="Pool{T}"/>.
		/// </summary>
		/// <returns><see cref="PooledStringBuilder"/> from <see cref="Pool{T}"/>.</returns>
		public static PooledStringBuilder GetInstance()
		{
			// Every instance from here must be released with Free or ToStringAndFree, or the pool
			// does not get it back.
			return Instance.Allocate();
		}

		/// <summary>
		/// Converts the <see cref="PooledStringBuilder"/> to its contained <see cref="StringBuilder"/>.
		/// </summary>
		/// <param name="obj">Object that the conversion is applied to.</param>
		public static implicit operator StringBuilder(PooledStringBuilder obj)
		{
			return obj.Builder;
		}
	}
}
