using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for TNEF/WINMAIL.DAT.
    /// </summary>
    internal class TnefDetector : Detector
    {
        /// <summary>
        /// This is the four-byte TNEF signature, matched at offset 0.
        /// </summary>
        private static readonly byte[] TnefMagicBytes = { 0x78, 0x9F, 0x3E, 0x22 };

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
            // Content declared as application/octet-stream that starts with the signature is
            // reported as application/ms-tnef.
            return Task.FromResult(
                MimeTypes.IsMimeType("application/octet-stream", mimeType) && MagicBytesAre(TnefMagicBytes, buffer, 0)
                    ? new DetectorResult("application/ms-tnef")
                    : null);
        }
    }
}
