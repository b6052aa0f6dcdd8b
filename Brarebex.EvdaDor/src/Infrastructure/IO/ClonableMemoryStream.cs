using System;
using System.IO;

using InfiniTec.IO;

using Brarebex.IO;

namespace Brarebex.EvdaDor.Infrastructure.IO;

/// <inheritdocs />
public sealed class ClonableMemoryStream : ClonableStream
{
	/// <summary> Creates a <see cref="ClonableMemoryStream" /> from an existing <see cref="MemoryStream" />. The source
	/// stream will not be closed or modified. </summary>
	/// <param name="stream"> The source <see cref="MemoryStream" />. </param>
	/// <returns> An independent <see cref="ClonableMemoryStream" />. </returns>
	public static ClonableMemoryStream FromMemoryStream(MemoryStream stream)
	{
		// The initial capacity is the source length, so the copy below fills the buffer without
		// growing it; a source longer than int.MaxValue bytes overflows this cast.
		ClonableMemoryStream result = new ClonableMemoryStream((int)stream.Length);

		stream.CopyToEx(result);
		// Rewinds so callers read from the first byte instead of the end left by the copy.
		result.Seek(0, SeekOrigin.Begin);

		return result;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ClonableMemoryStream"/> class and initializes it with the
	/// contents of an existing buffer.
	/// </summary>
	/// <param name="buffer"> A buffer containing the new content of the stream.. </param>
	public ClonableMemoryStream(byte[] buffer)
	{
		// The shared state is created with exactly the buffer's size, so the write below fits the
		// initial capacity.
		Initialize(new MemoryStreamSharedState(buffer.Length, this), 0);

		Write(buffer, 0, buffer.Length);
		Seek(0, SeekOrigin.Begin);
	}

	/// <summary>
	/// Only Clone uses this constructor; the clone sees the full current length of the shared
	/// buffer and has its own position.
	/// </summary>
	private ClonableMemoryStream(MemoryStreamSharedState sharedState)
	{
		// This stream works on the same internal state as the initial one.
		sharedState.AddReference();

		// The length comes from the shared state, so bytes written to the original after cloning
		// are not visible through this clone.
		Initialize(sharedState, sharedState.Length);

		// As we and all our clones share the same buffer it has to be read only.
		_IsReadOnly = true;
	}

	private void Initialize(MemoryStreamSharedState sharedState, long length)
	{
		if (sharedState == null)
			throw new ArgumentNullException(nameof(sharedState));

		_SharedState = sharedState;
		// Wraps the shared buffer writable so the original can write into it; clones are blocked
		// by the read-only flag instead.
		_InnerStream = new MemoryStream(sharedState.Buffer, true);

		_InnerStream.SetLength(length);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && !_IsDisposed)
		{
			// Each instance holds one reference on the shared state, so every clone and the
			// original must be disposed to release it; a second dispose releases nothing more.
			_IsDisposed = true;
			_SharedState.RemoveReference();
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ClonableMemoryStream"/> class with an expandable capacity
	/// initialized as the specified value.
	/// </summary>
	/// <param name="size"> The initial size of the internal array in bytes. </param>
	public ClonableMemoryStream(int size)
	{
		Initialize(new MemoryStreamSharedState(size, this), 0);
	}

	/// <inheritdoc />
	public override void Flush()
	{
		_InnerStream.Flush();
	}

	/// <inheritdoc />
	public override long Seek(long offset, SeekOrigin origin)
	{
		return _InnerStream.Seek(offset, origin);
	}

	/// <inheritdoc />
	public override void SetLength(long value)
	{
		// The length must stay tied to the shared buffer, so resizing is never allowed.
		throw new NotSupportedException();
	}

	/// <inheritdoc />
	public override int Read(byte[] buffer, int offset, int count)
	{
		return _InnerStream.Read(buffer, offset, count);
	}

	/// <inheritdoc />
	public override void Write(byte[] buffer, int offset, int count)
	{
		if (_IsReadOnly)
		{
			throw new NotSupportedException();
		}

		if (_InnerStream.Position + count > Capacity)
		{
			Grow(_InnerStream.Position + count);
		}

		_InnerStream.Write(buffer, offset, count);
	}

	/// <summary>
	/// Moves this stream to a larger buffer of its own; its clones keep the old one, which holds
	/// all they can read.
	/// </summary>
	private void Grow(long minimumCapacity)
	{
		long position = _InnerStream.Position;
		long length = _InnerStream.Length;
		MemoryStreamSharedState sharedState = new MemoryStreamSharedState((int)Math.Max(minimumCapacity, 2 * Capacity), this);

		Array.Copy(_SharedState.Buffer, sharedState.Buffer, length);
		_SharedState.RemoveReference();
		Initialize(sharedState, length);
		_InnerStream.Position = position;
	}

	/// <inheritdoc />
	public override bool CanRead => _InnerStream.CanRead;

	/// <inheritdoc />
	public override bool CanSeek => _InnerStream.CanSeek;

	/// <inheritdoc />
	public override bool CanWrite => !_IsReadOnly && _InnerStream.CanWrite;

	/// <inheritdoc />
	public override long Length => _InnerStream?.Length ?? 0;

	/// <inheritdoc />
	public override long Position
	{
		get => _InnerStream.Position;
		set => _InnerStream.Position = value;
	}

	internal long Capacity => _SharedState.Buffer.Length;

	/// <inheritdoc />
	public override ClonableStream Clone()
	{
		// Clones share one buffer and do not copy the bytes.
		return new ClonableMemoryStream(_SharedState);
	}

	private MemoryStream _InnerStream;
	private MemoryStreamSharedState _SharedState;
	private readonly bool _IsReadOnly;
	private bool _IsDisposed;
}
