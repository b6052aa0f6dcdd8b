using System;
using System.IO;

using InfiniTec.IO;

using Brarebex.IO;

namespace Brarebex.EvdaDor.Infrastructure.IO;

/// <summary>
/// Describes a file. Implements <see cref="IDisposable"/> because we use <see cref="HybridMemoryStream"/>. Don't forget to
/// dispose this object if you no longer need it!
/// </summary>
public sealed class FileDescriptor : IDisposable
{
	/// <summary>
	/// The name of the file.
	/// </summary>
	public string Filename { get; }

	/// <summary>
	/// Gets the file content of this file. Content might be null.
	/// </summary>
	public ClonableStream Content { get; }

	/// <summary>
	/// Gets the <see cref="SpecialContentType"/> of this file.
	/// </summary>
	public SpecialContentType SpecialContentType { get; }

	/// <summary>
	/// Gets the mime type of this file.
	/// </summary>
	public string MimeType { get; }

	/// <summary>
	/// The content is stored as given and may be null; Dispose allows for that, but Clone does not.
	/// </summary>
	public FileDescriptor(string filename, string mimeType, ClonableStream content, SpecialContentType specialContentType)
	{
		if (string.IsNullOrEmpty(mimeType))
			throw new ArgumentNullException(nameof(mimeType));

		if (string.IsNullOrEmpty(filename))
			throw new ArgumentNullException(nameof(filename));

		Filename = filename;
		MimeType = mimeType;
		Content = content;
		SpecialContentType = specialContentType;
	}

	/// <summary>
	/// Throws on a null content array, because its length is read below.
	/// </summary>
	public FileDescriptor(string filename, string mimeType, byte[] content, SpecialContentType specialContentType)
	{
		if (string.IsNullOrEmpty(mimeType))
			throw new ArgumentNullException(nameof(mimeType));

		if (string.IsNullOrEmpty(filename))
			throw new ArgumentNullException(nameof(filename));

		Filename = filename;
		MimeType = mimeType;
		SpecialContentType = specialContentType;

		// The capacity is the array length, so the copy needs no growth.
		ClonableHybridMemoryStream stream = new ClonableHybridMemoryStream(content.Length);

		stream.Write(content, 0, content.Length);
		// Rewinds so consumers read the content from the start.
		stream.Seek(0, SeekOrigin.Begin);

		Content = stream;
	}

	/// <summary>
	/// Clones this file description and the content.
	/// </summary>
	/// <param name="updatedFilename"> Filename of the new descriptor. If no file name is given, the file name of the current instance will be used. </param>
	/// <returns> A new instance of <see cref="FileDescriptor" />. </returns>
	public FileDescriptor Clone(string updatedFilename = null)
	{
		// An empty or null name keeps the current one; the content clone shares the underlying
		// data with this instance.
		return new FileDescriptor(updatedFilename.IsNotNullOrEmpty() ? updatedFilename : Filename, MimeType, Content.Clone(), SpecialContentType);
	}

	/// <inheritsdoc />
	public void Dispose()
	{
		// The descriptor owns its content stream and disposes it with itself.
		Content?.Dispose();
	}
}
