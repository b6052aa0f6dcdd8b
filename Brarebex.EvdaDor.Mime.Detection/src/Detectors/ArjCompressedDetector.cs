/*
 * Reports application/x-arj when the type found so far is application/octet-stream and the header
 * buffer begins with a two-byte signature. Otherwise the task result is null.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class ArjCompressedDetector : Detector
	{
		/// <summary>
		/// Compared only at offset 0, so the same two bytes later in the buffer do not count.
		/// </summary>
		private static readonly byte[] ArjMagicBytes = { 0x60, 0xea };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				MagicBytesAre(ArjMagicBytes, buffer, 0) ? new DetectorResult("application/x-arj") : null);
		}
	}
}
