using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
	/// <summary>
	/// Applies only to text/plain content, unlike the binary drawing detector it derives from.
	/// </summary>
	internal class AutoCadDrawingInterchangeFormatDetector : AutoCadDrawingDetector
	{
		private static readonly byte[] AutoCadDrawingInterchangeFormatMagicBytes =
		{
			/* '$', 'A', 'C', 'A', 'D', 'V', 'E', 'R' */
			0x24, 0x41, 0x43, 0x41, 0x44, 0x56, 0x45, 0x52
		};

		/// <inheritdoc />
		public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			return Task.FromResult(
				MimeTypes.IsMimeType("text/plain", mimeType) &&
				DetectAutoCadDrawingInterchangeFormat(buffer) ? new DetectorResult("application/x-dxf") : null);
		}

		/// <summary>
		/// Finds the header marker anywhere, then requires a drawing version signature within the
		/// 32 bytes that follow it.
		/// </summary>
		private static bool DetectAutoCadDrawingInterchangeFormat(byte[] buffer)
		{
			// Den 'DetectorFormat' mit dem ersten (und einzigen) Byteschlüssel suchen...
			long markerIndex = buffer.IndexOf(AutoCadDrawingInterchangeFormatMagicBytes);
			// wenn gefunden, diesen um die Länge des Byteschlüssels + markerIndex (Index) in Bytes kürzen
			if (markerIndex == -1)
			{
				return false;
			}

			// Example: a marker at index 10 skips 18 bytes and takes up to 32. Near the end of the
			// buffer fewer bytes remain.
			var versionBuffer = buffer.Skip(AutoCadDrawingInterchangeFormatMagicBytes.Length + (int)markerIndex).Take(32).ToArray();

			return AutoCadDrawingMagicBytes.Any(x => versionBuffer.IndexOf(x) != -1);
		}
	}
}
