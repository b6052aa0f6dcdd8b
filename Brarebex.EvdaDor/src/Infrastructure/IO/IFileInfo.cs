using System;

namespace Brarebex.EvdaDor.Infrastructure.IO;

/// <summary>
/// The size and write time of a file in a store other than the local file system.
/// </summary>
public interface IFileInfo
{
	long Length { get; }

	DateTime LastWriteTimeUtc { get; }
}
