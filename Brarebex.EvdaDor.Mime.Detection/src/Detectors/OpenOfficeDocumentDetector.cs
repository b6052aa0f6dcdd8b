using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for OpenOffice documents.
    /// </summary>
    internal class OpenOfficeDocumentDetector : Detector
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
        public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, System.Text.Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
        {
            DetectorResult result = null;

            // Only parts declared as a ZIP type are examined, because OpenDocument files are ZIP
            // containers. Other declared types keep a null result.
            if (MimeTypes.IsMimeType("application/zip", mimeType) || MimeTypes.IsMimeType("application/x-zip-compressed", mimeType))
            {
                string actualMimeType = DetectOpenOfficeDocumentType(buffer);
                if (actualMimeType != null)
                {
                    result = new DetectorResult(actualMimeType);
                }
            }

            return Task.FromResult(result);
        }

        /// <summary>
        /// Detect an OpenOffice document type based on buffer contents.
        /// </summary>
        /// <param name="buffer">
        /// The first bytes of the stream. Must not be <see langword="null"/>.
        /// </param>
        /// <returns>A MIME type string or <see langword="null"/> if the MIME type could not be detected.</returns>
        private static string DetectOpenOfficeDocumentType(byte[] buffer)
        {
            // The guard requires more than 100 bytes, which covers the largest read below: offset
            // 38 plus 58 bytes reaches byte 96.
            if (buffer.Length <= 100)
            {
                return null;
            }

            // Offset 30 is where the name of the first ZIP entry begins, and offset 38 is where
            // that entry's uncompressed content begins once an eight-character name has been read.
            foreach (int offset in new int[] { 30, 38 })
            {
                // Eight bytes hold the entry name "mimetype". The 58 bytes after it are read as
                // the type string together with the start of the next entry header.
                int count = (offset == 30) ? 8 : 58;
                string chunk = Encoding.UTF8.GetString(buffer, offset, count);

                switch (offset)
                {
                    case 30:

                        // If the first entry is not named "mimetype", this is not treated as an
                        // OpenDocument file and no type is returned.
                        if (!chunk.Contains("mimetype"))
                        {
                            return null;
                        }
                        else
                        {
                            break;
                        }

                    case 38:
                        if (chunk.Contains("PK"))
                        {
                            // Everything before the next "PK" header marker is taken as the MIME
                            // type string.
                            string mimeType = chunk.Substring(0, chunk.IndexOf("PK", StringComparison.Ordinal));

                            // A "base" type is mapped to the database type below; any other stored
                            // type is returned exactly as it was read.
                            if (!MimeTypes.IsMimeType(mimeType, "application/vnd.oasis.opendocument.base"))
                            {
                                return mimeType;
                            }

                            return "application/vnd.oasis.opendocument.database";
                        }
                        else
                        {
                            return null;
                        }
                }
            }

            return null;
        }
    }
}
