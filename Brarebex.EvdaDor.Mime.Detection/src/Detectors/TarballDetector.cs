using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for Tarballs.
    /// </summary>
    internal class TarballDetector : Detector
    {
        /// <summary>
        /// This is the ustar magic in two variants, both eight bytes long. It sits at offset 257 of
        /// the first tar header block, not at the start of the file.
        /// </summary>
        private static readonly byte[][] TarballMagicBytes =
        {
            new byte[] {0x75, 0x73, 0x74, 0x61, 0x72, 0x00, 0x30, 0x30},
            new byte[] {0x75, 0x73, 0x74, 0x61, 0x72, 0x20, 0x20, 0x00}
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

            // A plain tarball is recognised only when declared as application/octet-stream.
            // Compressed tarballs are handled by the subclasses.
            if (MimeTypes.IsMimeType("application/octet-stream", mimeType))
            {
                string detectedMimeType = DetectTarball(buffer);
                if (detectedMimeType != null)
                {
                    result = new DetectorResult(detectedMimeType);
                }
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Detect Tar archive based on file contents.
        /// </summary>
        /// <param name="buffer">
        /// The first bytes of the stream. Must not be <see langword="null"/>.
        /// </param>
        /// <returns>The result of sniffing the file contents and trying to detect if it's a Tar archive.</returns>
        private string DetectTarball(byte[] buffer)
        {
            // The check is made at offset 257, so the buffer must hold at least 265 bytes for
            // either pattern to be found.
            if (!TarballMagicBytes.Any(x => MagicBytesAre(x, buffer, 257)))
            {
                return null;
            }

            return "application/tar";
        }

        /// <summary>
        /// Asynchronously detect Tar archive based on file contents.
        /// </summary>
        /// <param name="stream">The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.</param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        protected async Task<string> DetectTarballAsync(Stream stream, CancellationToken cancellationToken)
        {
            // The buffer is sized 257 + 8 = 265 bytes, which is just enough to cover the magic at
            // offset 257.
            byte[] buffer = new byte[257 + TarballMagicBytes.Max(x => x.Length)];
            // The number of bytes read is ignored. A short read, which is possible with
            // decompressing streams, leaves trailing zeros in the buffer and the check then fails
            // instead of throwing.
            await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

            return DetectTarball(buffer);
        }
    }
}
