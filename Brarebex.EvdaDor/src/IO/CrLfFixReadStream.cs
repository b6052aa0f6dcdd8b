using System;
using System.IO;

using Brarebex.IO;

namespace Brarebex.EvdaDor.IO
{
	/// <summary>
	/// A decorator stream which fixes inline new line separators (\n) in "data" of a CrLf dot stream.
	/// </summary>
	/// <remarks>
	/// CrLfDotStream relies an a \r\n to exisit on every line because removing \r\n from the "data" can actually result in a sevular new line, so even if this stream produces
	/// \r\n, the output can be incorrect. It is recommented to wrap this stream with a CrLfDotStream.
	/// </remarks>
	public class CrLfFixReadStream : Stream
	{
		/// <summary>
		/// Bytes following an inserted carriage return are parked here and served by the next Read
		/// calls before the inner stream is read again.
		/// </summary>
		private byte[] _PendingBytes;
		private int _PendingBytesLength;
		private int _PendingBytesPosition;
		/// <summary>
		/// Remembers whether the last byte handed out was a carriage return, so a line feed at the
		/// start of the next read is not doubled.
		/// </summary>
		private bool _SawCROnLastRead;

		private readonly Stream _InnerStream;

		/// <summary>
		/// Initializes a new instance of the <see cref="CrLfFixReadStream" /> class.
		/// </summary>
		/// <param name="innerStream">The inner stream.</param>
		public CrLfFixReadStream(Stream innerStream)
		{
			_InnerStream = innerStream;
		}

		/// <summary>
		/// Writes any buffered data to the underlying stream.
		/// </summary>
		/// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
		/// <filterpriority>2</filterpriority>
		public override void Flush()
		{
			_InnerStream.Flush();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.IO.Stream" /> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing == false)
			{
				return;
			}

			if (_PendingBytes != null)
			{
				// The pending buffer comes from MemoryPool and is returned once; it is set to null
				// so a repeated dispose does not return it twice.
				MemoryPool.Return(_PendingBytes);
				_PendingBytes = null;
			}
		}

		/// <summary>
		/// When overridden in a derived class, sets the position within the current stream.
		/// </summary>
		/// <param name="offset">A byte offset relative to the <paramref name="origin" /> parameter.</param>
		/// <param name="origin">A value of type <see cref="T:System.IO.SeekOrigin" /> indicating the reference point used to obtain the new position.</param>
		/// <returns>
		/// The new position within the current stream.
		/// </returns>
		public override long Seek(long offset, SeekOrigin origin)
		{
			// Only a rewind to the start is possible, because pending bytes and the carriage
			// return flag cannot be reconstructed at an arbitrary position.
			if (offset != 0 || origin != SeekOrigin.Begin)
			{
				throw new InvalidOperationException("Can only seek to the start of the stream.");
			}

			// Discards pending bytes so reading restarts cleanly from the inner stream's
			// beginning.
			_PendingBytesPosition = 0;
			_PendingBytesLength = 0;

			return _InnerStream.Seek(offset, origin);
		}

		/// <summary>
		/// When overridden in a derived class, sets the length of the current stream.
		/// </summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		public override void SetLength(long value)
		{
			_InnerStream.SetLength(value);
		}

		/// <summary>
		/// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
		/// </summary>
		/// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between <paramref name="offset" /> and (<paramref name="offset" /> + <paramref name="count" /> - 1) replaced by the bytes read from the current source.</param>
		/// <param name="offset">The zero-based byte offset in <paramref name="buffer" /> at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		/// <returns>
		/// The total number of bytes read into the buffer. This can be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.
		/// </returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			int result;
			var servedFromPending = false;

			if (_PendingBytesPosition < _PendingBytesLength)
			{
				result = ReadFromPendingBytes(buffer, offset, count);
				servedFromPending = true;
			}
			else
			{
				result = _InnerStream.Read(buffer, offset, count);
				if (result == 0)
				{
					return 0;
				}
			}

			var dataStartIndex = 0;

			var isNewLine = false;

			// Wir dürfen keine Bytes zurückgeben, wenn wir am Ende des Streams sind, da der
			// CrLfDotStream davon ausgeht, dass Read() nur ein Trennzeichen liefern wird
			// und dann 0.
			if (buffer[offset] == 13 && result == 1)
			{
				_SawCROnLastRead = true;
				return 1;
			}

			// A line feed at the start of the buffer is bare unless the previous read ended with a
			// carriage return.
			if (buffer[offset] == 10)
			{
				if (_SawCROnLastRead == false)
				{
					dataStartIndex = offset;
					isNewLine = true;
				}
				else
				{
					dataStartIndex = offset + 1;
				}
			}
			else
			{
				dataStartIndex = offset + 1;
			}

			if (isNewLine == false)
			{
				// ReSharper disable once EmptyEmbeddedStatement
				for (; dataStartIndex < offset + result && (buffer[dataStartIndex] != 10 || buffer[dataStartIndex - 1] == 13); dataStartIndex++) ;

				if (dataStartIndex == offset + result)
				{
					// \n ist nicht mehr im Puffer, es sind also keine Bytes zu verschieben.
					// Wir können den Puffer jetzt einfach zurückgeben.

					// \r\n direkt am Ende?
					_SawCROnLastRead = buffer[offset + result - 1] == 13;

					return result;
				}
			}

			// Everything from the bare line feed onward, including that line feed, is kept for the
			// next read.
			var bytesToMove = offset + result - dataStartIndex;
			if (servedFromPending)
			{
				_PendingBytesPosition -= bytesToMove;
			}
			else
			{
				EnsureBuffer(bytesToMove);

				Buffer.BlockCopy(buffer, dataStartIndex, _PendingBytes, 0, bytesToMove);
				_PendingBytesPosition = 0;
				_PendingBytesLength = bytesToMove;
			}

			// The bare line feed's slot is overwritten with a carriage return and the read is cut
			// there; the parked line feed then follows, giving "\r\n". For "a\nb" this returns
			// "a\r" and later "\nb".
			buffer[dataStartIndex] = 13;
			_SawCROnLastRead = true;

			return dataStartIndex - offset + 1;
		}

		/// <summary>
		/// Serves parked bytes only; it never touches the inner stream, and an empty remainder
		/// yields zero.
		/// </summary>
		private int ReadFromPendingBytes(byte[] buffer, int offset, int count)
		{
			var bytesToCopy = Math.Min(count, _PendingBytesLength - _PendingBytesPosition);

			if (bytesToCopy > 0)
			{
				Array.Copy(_PendingBytes, _PendingBytesPosition, buffer, offset, bytesToCopy);
				_PendingBytesPosition += bytesToCopy;
			}

			return bytesToCopy;
		}

		/// <summary>
		/// Keeps a large enough pooled buffer, returning a too small one first; new buffers are at
		/// least 80 KiB (81920 bytes) so most lines fit without replacement.
		/// </summary>
		private void EnsureBuffer(int count)
		{
			if (_PendingBytes != null && _PendingBytes.Length < count)
			{
				MemoryPool.Return(_PendingBytes);
			}
			else
			{
				if (_PendingBytes != null && _PendingBytes.Length >= count)
				{
					return;
				}
			}

			_PendingBytes = MemoryPool.Get(Math.Max(count, 1024 * 80));
		}

		/// <summary>
		/// When overridden in a derived class, writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
		/// </summary>
		/// <param name="buffer">An array of bytes. This method copies <paramref name="count" /> bytes from <paramref name="buffer" /> to the current stream.</param>
		/// <param name="offset">The zero-based byte offset in <paramref name="buffer" /> at which to begin copying bytes to the current stream.</param>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			_InnerStream.Write(buffer, offset, count);
		}

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
		/// </summary>
		/// <returns>
		/// true if the stream supports reading; otherwise, false.
		/// </returns>
		public override bool CanRead => _InnerStream.CanRead;

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports seeking.
		/// </summary>
		/// <returns>
		/// true if the stream supports seeking; otherwise, false.
		/// </returns>
		public override bool CanSeek => _InnerStream.CanSeek;

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
		/// </summary>
		/// <returns>
		/// true if the stream supports writing; otherwise, false.
		/// </returns>
		public override bool CanWrite => _InnerStream.CanWrite;

		/// <summary>
		/// When overridden in a derived class, gets the length in bytes of the stream.
		/// </summary>
		/// <returns>
		/// A long value representing the length of the stream in bytes.
		/// </returns>
		/// <exception cref="NotSupportedException">A class derived from Stream does not support seeking. </exception>
		public override long Length => _InnerStream.Length;

		/// <summary>
		/// When overridden in a derived class, gets or sets the position within the current stream.
		/// </summary>
		/// <returns>The current position within the stream.</returns>
		/// <exception cref="IOException">An I/O error occurs. </exception>
		/// <exception cref="NotSupportedException">The stream does not support seeking. </exception>
		/// <exception cref="ObjectDisposedException">Methods were called after the stream was closed. </exception>
		public override long Position
		{
			get { return _InnerStream.Position; }
			set { _InnerStream.Position = value; }
		}
	}
}
