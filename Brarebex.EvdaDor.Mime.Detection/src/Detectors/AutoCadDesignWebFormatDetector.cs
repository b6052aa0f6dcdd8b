/*
 * Reports application/x-dwf when the type found so far is application/octet-stream and the header
 * buffer starts with a six-byte signature. Any other case yields a null result.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class AutoCadDesignWebFormatDetector : Detector
	{
		/// <summary>
		/// Must sit at the very start of the buffer, because MagicBytesAre is called with offset 0.
		/// </summary>
		private static readonly byte[] AutoCadDesignWebFormatMagicBytes = { 0x28, 0x44, 0x57, 0x46, 0x20, 0x56 };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				MagicBytesAre(AutoCadDesignWebFormatMagicBytes, buffer, 0) ? new DetectorResult("application/x-dwf") : null);
		}
	}
}
