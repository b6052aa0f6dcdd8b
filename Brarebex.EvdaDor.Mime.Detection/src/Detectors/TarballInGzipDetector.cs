using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for Tar archives inside Gzip archives.
    /// </summary>
    internal class TarballInGzipDetector : TarballDetector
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
            // Both gzip declarations are accepted. As with the other compressed formats, a result
            // object is always returned for them.
            if (MimeTypes.IsMimeType("application/gzip", mimeType) || MimeTypes.IsMimeType("application/x-gzip-compressed", mimeType))
            {
                // The inner type may be null, and it is still wrapped in a DetectorResult.
                return new DetectorResult(await DetectTarballInGzipAsync(stream, cancellationToken));
            }

            return null;
        }

        /// <summary>
        /// Assynchronously detects if the stream contains Tar archive within a Gzip archive.
        /// This is done by the detector decompressing the Gzip archive into a stream and then having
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
        private async Task<string> DetectTarballInGzipAsync(Stream stream, CancellationToken cancellationToken)
        {
            try
            {
                // The leaveOpen argument is true, so disposing the GZipStream does not close the
                // caller's stream.
                using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress, true))
                {
                    // Only the first 265 decompressed bytes are read, not the whole archive.
                    string actualMimeType = await DetectTarballAsync(gzipStream, cancellationToken);

                    if (!string.IsNullOrEmpty(actualMimeType))
                    {
                        if (MimeTypes.IsMimeType("application/tar", actualMimeType))
                        {
                            return "application/tar+gzip";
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
