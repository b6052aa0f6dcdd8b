using System.Collections.Generic;

using Brarebex.EvdaDor.Mime.Urls;
using Brarebex.EvdaDor.Archives;


namespace Brarebex.EvdaDor.Mime.Detection
{
	/// <summary>
	/// This reqresents the properties that can be returned by the detection algoritm.
	/// </summary>
	public readonly struct MimeDetectionResult
	{
		/// <summary>
		/// Gets the MiMe type that has been detected.
		/// </summary>
		public string MimeType { get; }
	
		/// <summary>
		/// Gets a list of <see cref="LocatedUrl"/> that have been gathered during mime detection
		/// </summary>
		public IEnumerable<LocatedUrl> Urls { get; }

		/// <summary>
		/// Gets an <see cref="IArchive"/>-object containing information about the file entries, if this file is a zipped file
		/// </summary>
		public IArchive Archive { get; }

		/// <summary>
		/// Archive is optional and stays null when not passed, so callers must check it before use;
		/// only code in this assembly can build a result.
		/// </summary>
		internal MimeDetectionResult(string mimeType, IEnumerable<LocatedUrl> urls, IArchive archive = null)
		{
			MimeType = mimeType;
			Urls = urls;
			Archive = archive;
		}
	}
}
