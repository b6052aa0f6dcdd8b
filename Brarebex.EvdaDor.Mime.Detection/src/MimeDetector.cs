using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.Detectors;
using Brarebex.EvdaDor.Mime.Detection.External;
using Brarebex.EvdaDor.Mime.Detection.External.Detectors;
using Brarebex.EvdaDor.Mime.Urls;

namespace Brarebex.EvdaDor.Mime.Detection
{
	/// <summary>
	/// Runs the detectors on a file and returns its actual MIME type.
	/// </summary>
	public static class MimeDetector
	{
		/// <summary>
		/// The number of first bytes that the detectors get as their buffer.
		/// </summary>
		private const int BufferSize = 1024;

		/// <summary>
		/// The first detector that gives a type wins, so the narrower ones stand before the broader
		/// ones: the text detectors before TextUrlDetector, which answers for every text type.
		/// </summary>
		private static readonly Detector[] Detectors =
		{
			new SevenZipDetector(), new RarCompressedDetector(), new ArjCompressedDetector(), new BzipCompressedDetector(),
			new LzipCompressedDetector(), new TnefDetector(), new FlashVideoDetector(), new SwfDetector(),
			new Mp4VideoDetector(), new Mp4AudioDetector(), new AutoCadDrawingDetector(), new AutoCadDesignWebFormatDetector(),
			new MicrosoftBinaryShellLinkDetector(), new ChiasmusDetector(), new TarballDetector(), new IsoImageDetector(),
			new PlaintextDetector(), new Mp3AudioDetector(), new AceCompressedDetector(),
			new TarballInBzipDetector(), new TarballInGzipDetector(), new TarballInLzipDetector(), new TarballInXzDetector(),
			new OpenOfficeDocumentDetector(), new OfficeOpenXmlDocumentDetector(),
			new AutoCadDrawingInterchangeFormatDetector(), new MicrosoftTextShellLinkDetector(), new RichTextDetector(),
			new TextUrlDetector()
		};

		/// <summary>
		/// Runs the detectors in order, from the start of the stream each, and takes the first type
		/// found; while that type differs from the one they were given, they run again on it, so
		/// application/octet-stream can become application/x-bzip2 and then application/tar+bzip2.
		/// </summary>
		/// <param name="fileName">Name of the file; may be null.</param>
		/// <param name="stream">The file; must be seekable.</param>
		/// <param name="declaredMimeType">The type the file is declared as, e.g. application/octet-stream.</param>
		/// <param name="encoding">The declared encoding of a text; may be null.</param>
		/// <param name="features">A set of MIME detection flags.</param>
		/// <param name="cancellationToken">A token to cancel the detection.</param>
		public static async Task<MimeDetectionResult> DetectAsync(string fileName, Stream stream, string declaredMimeType,
			Encoding encoding = null, MimeDetectionFeatures features = MimeDetectionFeatures.MimeType,
			CancellationToken cancellationToken = default)
		{
			stream.Seek(0, SeekOrigin.Begin);
			byte[] buffer = new byte[Math.Min(BufferSize, stream.Length)];
			for (int read = 0, count; read < buffer.Length; read += count)
			{
				if ((count = await stream.ReadAsync(buffer, read, buffer.Length - read, cancellationToken)) == 0)
				{
					break;
				}
			}

			string mimeType = declaredMimeType;
			IEnumerable<LocatedUrl> urls = Array.Empty<LocatedUrl>();
			string previousMimeType;
			do
			{
				previousMimeType = mimeType;
				foreach (Detector detector in Detectors)
				{
					stream.Seek(0, SeekOrigin.Begin);
					DetectorResult result = await detector.DetectAsync(fileName, buffer, stream, mimeType, encoding, features, cancellationToken);
					if (result?.MimeType != null)
					{
						mimeType = result.MimeType;
						urls = result.Urls;
						break;
					}
				}
			}
			while (!MimeTypes.IsMimeType(mimeType, previousMimeType));

			stream.Seek(0, SeekOrigin.Begin);
			return new MimeDetectionResult(mimeType, urls);
		}
	}
}
