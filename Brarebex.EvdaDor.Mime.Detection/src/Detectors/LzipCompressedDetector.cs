/*
 * Reports application/x-lzip when the type found so far is application/octet-stream and the buffer
 * begins with a four-byte signature. Otherwise the task result is null.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class LzipCompressedDetector : Detector
	{
		/// <summary>
		/// Matched only from offset 0 of the header buffer.
		/// </summary>
		private static readonly byte[] LzipMagicBytes = { 0x4C, 0x5A, 0x49, 0x50 };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				MagicBytesAre(LzipMagicBytes, buffer, 0) ? new DetectorResult("application/x-lzip") : null);
		}
	}
}
