/*
 * Tells two related compressed formats apart by their first three bytes. It first requires the
 * current type to be application/octet-stream and returns a null result early when it is not.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class BzipCompressedDetector : Detector
	{
		private static readonly byte[] BzipMagicBytes = { 0x42, 0x5a, 0x30 };
		/// <summary>
		/// Differs from the first signature only in its third byte, so at most one of the two can
		/// match at offset 0.
		/// </summary>
		private static readonly byte[] Bzip2MagicBytes = { 0x42, 0x5a, 0x68 };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			if (!MimeTypes.IsMimeType("application/octet-stream", mimeType))
			{
				return Task.FromResult<DetectorResult>(null);
			}

			// The first signature is tested first, and when neither matches the result is null.
			return Task.FromResult(
				MagicBytesAre(BzipMagicBytes, buffer, 0) ? new DetectorResult("application/x-bzip") :
				MagicBytesAre(Bzip2MagicBytes, buffer, 0) ? new DetectorResult("application/x-bzip2") : null);
		}
	}
}
