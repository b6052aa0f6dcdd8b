using System;

using Brarebex.EvdaDor.Infrastructure.IO;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	/// Provides information about the template asset.
	/// </summary>
	[Serializable]
	public class TemplateAssetInfo
	{
		/// <summary>
		/// Gets the ID of the template.
		/// </summary>
		public int Id { get; }

		/// <summary>
		/// Gets the full name of the template.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the size of the template asset content.
		/// </summary>
		public long Size { get; }

		/// <summary>
		/// Gets the last modified date of the template asset.
		/// </summary>
		public DateTime LastModifiedUtc { get; }

		/// <summary>
		/// Initializes a new instance of <see cref="TemplateAssetInfo"/>.
		/// </summary>
		public TemplateAssetInfo(string name, System.IO.FileInfo info)
		{
			// An empty name is rejected as well as null, though both throw ArgumentNullException.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			// Id is never assigned by these constructors and always stays 0.
			Name = name;
			Size = info.Length;
			// Takes the UTC write time so comparisons do not depend on the server time zone.
			LastModifiedUtc = info.LastWriteTimeUtc;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TemplateAssetInfo"/>.
		/// </summary>
		public TemplateAssetInfo(string name, IFileInfo info)
		{
			// Same checks as the FileInfo overload, for the IFileInfo abstraction.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			Name = name;
			Size = info.Length;
			LastModifiedUtc = info.LastWriteTimeUtc;
		}

		/// <nodoc/>
		[JsonConstructor]
		public TemplateAssetInfo(string name, long size, DateTime lastModifiedUtc)
		{
			// The JSON constructor skips validation, so a deserialized instance can hold a null or
			// empty name.
			Name = name;
			Size = size;
			LastModifiedUtc = lastModifiedUtc;
		}
	}
}
