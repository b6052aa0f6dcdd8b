using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for MP4 audio.
    /// </summary>
    internal class Mp4AudioDetector : Detector
    {
        /// <summary>
        /// These eight bytes are the box type followed by the brand. They follow a four-byte box
        /// size, which is why the match below starts at offset 4 rather than 0.
        /// </summary>
        private static readonly byte[] Mp4AudioMagicBytes =
        {
            // https://stackoverflow.com/questions/32472182/what-file-extensions-do-the-iso-media-m4a-and-m4p-codecs-take
            0x66, 0x74, 0x79, 0x70, 0x4D, 0x34, 0x41, 0x20 // ftypM4A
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
            DetectorResult result = null;

            // The offset of 4 skips the box-size field, whose value varies from file to file. The
            // check only applies when the declared type is application/octet-stream.
            if (MimeTypes.IsMimeType("application/octet-stream", mimeType) && MagicBytesAre(Mp4AudioMagicBytes, buffer, 4))
            {
                // The result stays null when the declared type is more specific or the brand
                // differs, for example a video brand, which Mp4VideoDetector handles.
                result = new DetectorResult("audio/mp4");
            }

            return Task.FromResult(result);
        }
    }
}
