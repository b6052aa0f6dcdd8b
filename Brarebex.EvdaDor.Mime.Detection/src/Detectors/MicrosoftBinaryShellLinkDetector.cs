/*
 * Reports application/shell-link.binary when the type found so far is application/octet-stream and
 * the buffer starts with a fixed twenty-byte header. Otherwise the task result is null.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class MicrosoftBinaryShellLinkDetector : Detector
	{
		/// <summary>
		/// Twenty bytes, zeros included, must all match from offset 0.
		/// </summary>
		private static readonly byte[] MagicBytes =
		{
			0x4C, 0, 0, 0,
			0x01, 0x14, 0x02, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46
		};

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				MagicBytesAre(MagicBytes, buffer, 0) ? new DetectorResult("application/shell-link.binary") : null);
		}
	}
}
