using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for plain text.
    /// </summary>
    internal class PlaintextDetector : Detector
    {
        /// <summary>
        /// A single shared result instance is returned for every plain-text match.
        /// </summary>
        private static readonly DetectorResult PlaintextResult = new DetectorResult("text/plain");

        /// <summary>
        /// These are byte-order marks for various text encodings, each matched at offset 0. Longer
        /// marks are listed ahead of the shorter ones that share their prefix, for example FF FE 00
        /// 00 comes before FF FE. Any() returns true for any match, so this order only matters if
        /// match details are needed.
        /// </summary>
        private static readonly byte[][] CharsetBomMagicBytes =
        {
            new byte[] {0xEF, 0xBB, 0xBF},
            new byte[] {0x00, 0x00, 0xFE, 0xFF},
            new byte[] {0xFF , 0xFE, 0x00, 0x00},
            new byte[] {0xFE, 0xFF},
            new byte[] {0xFF, 0xFE},
            new byte[] {0x2B, 0x2F, 0x76, 0x38},
            new byte[] {0x2B, 0x2F, 0x76, 0x39},
            new byte[] {0x2B, 0x2F, 0x76, 0x2B},
            new byte[] {0x2B, 0x2F, 0x76, 0x2F},
            new byte[] {0xF7, 0x64, 0x4C},
            new byte[] {0xDD, 0x73, 0x66, 0x73},
            new byte[] {0x0E, 0xFE, 0xFF},
            new byte[] {0xFB, 0xEE, 0x28, 0xFF},
            new byte[] {0xFB, 0xEE, 0x28},
            new byte[] {0x84, 0x31, 0x95, 0x33}
        };

        /// <summary>
        /// Asynchronously detects the actual MIME type of a stream based on its content (magic bytes).
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="buffer">
        /// The first bytes of the stream. Must not be <see langword="null"/>.
        /// </param>
        /// <param name="stream">
        /// The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.
        /// </param>
        /// <param name="mimeType">The declared MIME type of the stream.</param>
        /// <param name="encoding">
        /// The declared encoding of the stream.
        /// May be <see langword="null"/> if the declared MIME type does not specify binary content.
        /// </param>
        /// <param name="features">A set of MIME detection flags.</param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, System.Text.Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
        {
            // Only a declared application/octet-stream whose content starts with a listed
            // byte-order mark is reported as text/plain. Without a mark, the content is not
            // recognised as text here.
            return Task.FromResult(
                MimeTypes.IsMimeType("application/octet-stream", mimeType) && CharsetBomMagicBytes.Any(x => MagicBytesAre(x, buffer, 0))
                    ? PlaintextResult
                    : null);
        }
    }
}
