using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Archives;
using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for Tar archives inside Lzip archives.
    /// </summary>
    internal class TarballInLzipDetector : TarballDetector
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
            // Only application/x-lzip is handled. When it matches, a result is created even if the
            // inner type is null.
            return MimeTypes.IsMimeType("application/x-lzip", mimeType)
                ? new DetectorResult(await DetectTarballInLzipAsync(stream, cancellationToken))
                : null;
        }

        /// <summary>
        /// Assynchronously detects if the stream contains Tar archive within a Lzip archive.
        /// This is done by the detector decompressing the Lzip archive into a stream and then having
        /// it detected as a Tar archive. It inherits from the <see cref="TarballDetector"/>, which has the DetectTarballAsync
        /// method that detects Tar archives.
        /// </summary>
        /// <param name="stream">
        /// The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.
        /// </param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        private async Task<string> DetectTarballInLzipAsync(Stream stream, CancellationToken cancellationToken)
        {
            try
            {
                // Disposing this stream is governed by LZipCompressor; the code does not pass
                // leaveOpen explicitly.
                using (Stream lzipStream = LZipCompressor.Decompress(stream))
                {
                    // Only the 265-byte header window of the decompressed data is examined.
                    string actualMimeType = await DetectTarballAsync(lzipStream, cancellationToken);

                    if (!string.IsNullOrEmpty(actualMimeType))
                    {
                        // Only a tar match is mapped to the combined type; otherwise the method
                        // returns null.
                        if (MimeTypes.IsMimeType("application/tar", actualMimeType))
                        {
                            return "application/tar+lzip";
                        }
                    }
                }
            }
            catch (Exception)
            {
            };

            return null;
        }
    }
}
