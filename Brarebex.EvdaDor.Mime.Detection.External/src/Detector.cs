using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.Mime.Detection.External
{
	/// <summary>
	/// A MIME detector: it looks at the first bytes of a file (buffer) or at its stream and returns
	/// the file's actual type. A null result or a null type means the detector has no opinion.
	/// </summary>
	public abstract class Detector
	{
		/// <param name="fileName">Name of the file.</param>
		/// <param name="buffer">The first bytes of the stream.</param>
		/// <param name="stream">The whole file, seekable and at its start.</param>
		/// <param name="mimeType">The declared MIME type.</param>
		/// <param name="encoding">The declared encoding; may be null.</param>
		/// <param name="features">A set of MIME detection flags.</param>
		/// <param name="cancellationToken">A token to cancel the detection.</param>
		public abstract Task<DetectorResult?> DetectAsync(string? fileName, byte[]? buffer, Stream? stream,
			string? mimeType, Encoding? encoding, MimeDetectionFeatures features, CancellationToken cancellationToken);

		/// <summary>
		/// True when <paramref name="buffer"/> holds <paramref name="magic"/> at
		/// <paramref name="offset"/>; a buffer too short for it gives false.
		/// </summary>
		protected static bool MagicBytesAre(byte[] magic, byte[] buffer, int offset)
		{
			if (buffer == null || offset < 0 || buffer.Length - offset < magic.Length)
				return false;

			for (int i = 0; i < magic.Length; i++)
			{
				if (buffer[offset + i] != magic[i])
					return false;
			}

			return true;
		}
	}
}
