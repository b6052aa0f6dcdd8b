/*
 * Reports application/x-ace-compressed when the type found so far is application/octet-stream and
 * a seven-byte signature appears anywhere in the header buffer. Otherwise the task result is null.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class AceCompressedDetector : Detector
	{
		private static readonly byte[] AceMagicBytes = { 0x2a, 0x2a, 0x41, 0x43, 0x45, 0x2a, 0x2a };

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("application/octet-stream", mimeType) &&
				FindMagicBytes(buffer) ? new DetectorResult("application/x-ace-compressed") : null);
		}

		private bool FindMagicBytes(byte[] buffer)
		{
			// Tries each start offset where the whole signature still fits. For a 10-byte buffer
			// that is offsets 0 to 3, and a buffer shorter than seven bytes skips the loop and
			// returns false.
			for (int i = 0; i <= buffer.Length - AceMagicBytes.Length; i++)
			{
				if (MagicBytesAre(AceMagicBytes, buffer, i))
				{
					return true;
				}
			}

			return false;
		}
	}
}
