using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for Tar archives inside Bzip archives.
    /// </summary>
    internal class TarballInBzipDetector : TarballDetector
    {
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
        public override async Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, System.Text.Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
        {
            // Both bzip declarations are accepted, and the outer type is passed through so the
            // combined type can be named after it.
            if (MimeTypes.IsMimeType("application/x-bzip", mimeType) || MimeTypes.IsMimeType("application/x-bzip2", mimeType))
            {
                // A DetectorResult is always created for a bzip declaration, even when the inner
                // detection returns null.
                return new DetectorResult(await DetectTarballInBzipAsync(mimeType, stream, cancellationToken));
            }

            return null;
        }

        /// <summary>
        /// Assynchronously detects if the stream contains Tar archive within a Bzip archive.
        /// This is done by the detector decompressing the Bzip archive into a stream and then having
        /// it detected as a Tar archive. It inherits from the <see cref="TarballDetector"/>, which has the DetectTarballAsync
        /// method that detects Tar archives.
        /// </summary>
        /// <param name="outerMimeType">The declared MIME type of the stream.</param>
        /// <param name="stream">
        /// The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.
        /// </param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        private async Task<string> DetectTarballInBzipAsync(string outerMimeType, Stream stream, CancellationToken cancellationToken)
        {
            try
            {
                // Any failure while decompressing or reading, including on corrupt input, is
                // caught below and ends up as a null result.
                using (Stream bzipStream = Archives.BZipCompressor.Decompress(stream))
                {
                    string actualMimeType = await DetectTarballAsync(bzipStream, cancellationToken);

                    if (!string.IsNullOrEmpty(actualMimeType))
                    {
                        if (MimeTypes.IsMimeType("application/tar", actualMimeType))
                        {
                            // The combined type mirrors the declared outer type: x-bzip gives
                            // tar+bzip and x-bzip2 gives tar+bzip2.
                            return MimeTypes.IsMimeType("application/x-bzip", outerMimeType)
                                ? "application/tar+bzip"
                                : MimeTypes.IsMimeType("application/x-bzip2", outerMimeType)
                                    ? "application/tar+bzip2"
                                    : null;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
