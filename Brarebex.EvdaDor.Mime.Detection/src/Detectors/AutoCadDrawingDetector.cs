/*
 * Reports application/acad when the current type is application/octet-stream and the buffer starts
 * with any entry from a table of drawing signatures. The table is protected so that
 * AutoCadDrawingInterchangeFormatDetector, which derives from this class, can reuse it. That class
 * looks for the same signatures within 32 bytes after a text marker instead of at offset 0.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class AutoCadDrawingDetector : Detector
	{
		/// <summary>
		/// Eighteen signatures of five or six bytes each. Any stops at the first one that matches
		/// at offset 0, so their order changes only how many are tried, not the result.
		/// </summary>
		protected static readonly byte[][] AutoCadDrawingMagicBytes =
		{
			new byte[] { 0x41, 0x43, 0x31, 0x2e, 0x32 }, new byte[] { 0x41, 0x43, 0x31, 0x2e, 0x33 }, new byte[] { 0x41, 0x43, 0x31, 0x2e, 0x34, 0x30 }, new byte[] { 0x41, 0x43, 0x31, 0x2e, 0x35, 0x30 },
			new byte[] { 0x41, 0x43, 0x32, 0x2e, 0x31, 0x30 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x30, 0x32 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x30, 0x33 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x30, 0x34 },
			new byte[] { 0x41, 0x43, 0x31, 0x30, 0x30, 0x36 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x30, 0x39 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x31, 0x32 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x31, 0x34 },
			new byte[] { 0x41, 0x43, 0x31, 0x30, 0x31, 0x35 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x31, 0x38 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x32, 0x31 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x32, 0x34 },
			new byte[] { 0x41, 0x43, 0x31, 0x30, 0x32, 0x37 }, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x33, 0x32 }
		};

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				AutoCadDrawingMagicBytes.Any(x => MagicBytesAre(x, buffer, 0)) ? new DetectorResult("application/acad") : null);
		}
	}
}
