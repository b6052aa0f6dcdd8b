/*
 * Reports application/shell-link.text for a text-format link. Unlike the binary detectors, it
 * requires the current type to be text/plain.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;


namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	internal class MicrosoftTextShellLinkDetector : Detector
	{
		/// <summary>
		/// These forty bytes must be exactly the first forty of the buffer, so any leading content
		/// prevents a match.
		/// </summary>
		private static readonly byte[] MagicBytes =
		{
			0x5B, 0x7B, 0x30, 0x30, 0x30, 0x32, 0x31, 0x34, 0x41, 0x30, 0x2D, 0x30, 0x30, 0x30, 0x30, 0x2D, 0x30, 0x30, 0x30, 0x30, 0x2D, 0x43, 0x30, 0x30, 0x30, 0x2D, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x30, 0x34, 0x36, 0x7D, 0x5D
		};

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("text/plain", mimeType) &&
				MagicBytesAre(MagicBytes, buffer, 0) ? new DetectorResult("application/shell-link.text") : null);
		}
	}
}
