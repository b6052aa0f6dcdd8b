/*
 * Reports video/x-flv when the type found so far is application/octet-stream and the header buffer
 * starts with a four-byte signature. Otherwise the task result is null.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class FlashVideoDetector : Detector
	{
		/// <summary>
		/// All four bytes, including the last one, must match at offset 0.
		/// </summary>
		private static readonly byte[] FlashVideoMagicBytes = { 0x46, 0x4c, 0x56, 0x01 };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				MagicBytesAre(FlashVideoMagicBytes, buffer, 0) ? new DetectorResult("video/x-flv") : null);
		}
	}
}
