using System;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
	public class BoundedBinaryReader : BinaryReader
	{
		private readonly long _TargetPosition;

		/// <summary>
		/// Initializes a new instance of the <see cref="BoundedBinaryReader"/> class.
		/// </summary>
		/// <param name="input">The reader.</param>
		/// <param name="length">The length.</param>
		public BoundedBinaryReader(Stream input, long? length)
			: base(input)
		{
			// Absolute end position. A null length bounds at the end of the stream.
			_TargetPosition = input.Position + (length ?? (input.Length - input.Position));
		}

		public bool HasData => this.BaseStream.Position < this._TargetPosition;

		/// <exception cref="System.ArgumentOutOfRangeException">The number of bytes requested is negative.</exception>
		/// <exception cref="System.ObjectDisposedException">The stream is closed.</exception>
		/// <exception cref="System.IO.IOException">I/O error.</exception>
		/// <exception cref="System.NotSupportedException">The stream does not support reading.</exception>
		public override byte[] ReadBytes(int count)
		{
			// Only ReadBytes is clamped to the remaining bytes; other reads are not limited by the
			// bound.
			long availableBytes = this._TargetPosition - this.BaseStream.Position;
			if (count > availableBytes)
			{
				count = (int)availableBytes;
			}

			return base.ReadBytes(count);
		}

		/// <summary>
		/// Empty so disposing this reader leaves the shared base stream open for the outer reader.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}
	}
}
