/*
 * Recognises an ISO 9660 image by reading the stream at three fixed offsets instead of using the
 * header buffer, and only when the current type is application/octet-stream. DetectAsync checks
 * the type first, so the stream is touched only for that type. DetectIsoImageAsync then seeks and
 * reads, leaving the stream position moved afterwards.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class IsoImageDetector : Detector
	{
		private static readonly byte[][] IsoMagicBytes =
		{
			new byte[] { 0x45, 0x52, 0x02, 0x00, 0x00 },
            new byte[] { 0x43, 0x44, 0x30, 0x30, 0x31 }
        };

		/// <inheritdoc />
		public override async Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			bool isIsoFile = MimeTypes.IsMimeType("application/octet-stream", mimeType);

			if (isIsoFile)
			{
				isIsoFile = await DetectIsoImageAsync(stream, cancellationToken);
			}

			return isIsoFile ? new DetectorResult("application/x-iso9660-image") : null;
		}

		private async Task<bool> DetectIsoImageAsync(Stream stream, CancellationToken cancellationToken)
		{
			// Sized to the longest signature, five bytes here, and reused for each offset.
			var buffer = new byte[IsoMagicBytes.Select(x => x.Length).Max()];
			// The offsets are 0x800 bytes apart, and either signature at any one of them is
			// enough.
			var startingPositions = new[] { 0x8001, 0x8801, 0x9001 };

			foreach (int startingPosition in startingPositions)
			{
				// A seek that does not land on the requested offset is skipped rather than read.
				if (stream.Seek(startingPosition, SeekOrigin.Begin) == startingPosition)
				{
					await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

					if (IsoMagicBytes.Any(x => MagicBytesAre(x, buffer, 0)))
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
