using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

using InfiniTec;
using InfiniTec.Diagnostics;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	/// Provides Extensions for working with <see cref="Stream"/>.
	/// </summary>
	public static class StreamExtension
	{
		/// <summary>
		/// Detects the <see cref="Encoding"/> of the given <paramref name="input"/> <see cref="Stream"/>.
		/// </summary>
		/// <param name="input">The stream containing the data that should be analyzed.</param>
		/// <param name="maxEncodings">The maximum number of encodings that should be detected.</param>
		/// <param name="isHtmlData">Enables or disables detection of HTML text.</param>
		/// <param name="is8BitData">Determines whether to detect ASCII or UTF8.</param>
		/// <param name="trace">Enables tracing</param>
		/// <returns>An ordered list of <see cref="Encoding"/>s with the likeliest Encoding first.</returns>
		public static IEnumerable<Encoding> DetectEncodings(this Stream input, int maxEncodings, bool isHtmlData = false, bool is8BitData = false, Trace trace = null)
		{
			if (input == null)
			{
				throw new ArgumentNullException(nameof(input));
			}
			if (maxEncodings <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(maxEncodings));
			}

			MultiLanguage.IMultiLanguage2 multiLanguage = null;

			try
			{
				multiLanguage = new MultiLanguage.CMultiLanguageClass();

				// One spare slot beyond maxEncodings. scores goes in as the capacity and comes
				// back as the number of entries actually filled.
				MultiLanguage.DetectEncodingInfo[] detect = new MultiLanguage.DetectEncodingInfo[maxEncodings + 1];

				int scores = detect.Length;
				MultiLanguage.MLDETECTCP flags = MultiLanguage.MLDETECTCP.MLDETECTCP_NONE;

				if (isHtmlData)
				{
					flags |= MultiLanguage.MLDETECTCP.MLDETECTCP_HTML;
				}
				if (is8BitData)
				{
					flags |= MultiLanguage.MLDETECTCP.MLDETECTCP_8BIT;
				}
				else
				{
					flags |= MultiLanguage.MLDETECTCP.MLDETECTCP_7BIT;
				}

				var comStream = new UnmanagedIStreamAdapter(input);

				multiLanguage.DetectCodepageInIStream(flags, 0, comStream, ref detect[0], ref scores);
				// Keeps the adapter reachable until the native detection call has finished using
				// it.
				GC.KeepAlive(comStream);

				if (scores > 0)
				{
					// Sorts by confidence and then by document percentage. Unfilled default
					// entries score 0 and sort after the real ones, so the first scores items stay
					// the valid results.
					detect = detect.OrderByDescending(x => x.nConfidence).ThenByDescending(x => x.nDocPercent).ToArray();

					var result = new List<MultiLanguage.DetectEncodingInfo>();

					for (int i = 0; i < scores && result.Count < maxEncodings; i++)
					{
						var scoreInfo = detect[i];

						//UTF-7 unfortunately gets returned a lot, but never as the actual result.
						//If we have found UTF-7 we still add the next element in the array.
						if (IsValidResult(scoreInfo))
						{
							// A UTF-7 hit is swapped for the following entry when that one is
							// valid. Example: [UTF-7, 1252] gives 1252, and the loop skips past
							// it.
							if (scoreInfo.nCodePage == (uint)Encoding.UTF7.CodePage && i < scores - 1)
							{
								var nextInfo = detect[i + 1];
								if (IsValidResult(nextInfo))
								{
									result.Add(nextInfo);
									i++; //skip next one
									continue;
								}
							}

							result.Add(scoreInfo);
						}
					}

					// Deferred: Encoding.GetEncoding runs only when the caller enumerates the
					// result, after the COM object has been released.
					return result.Select(x => Encoding.GetEncoding((int)x.nCodePage));
				}

				return Enumerable.Empty<Encoding>();
			}
			catch (Exception ex)
			{
				trace?.ExceptionAsVerbose(ex, "Failed to detect encoding in stream. Error: {0}", ex.Message);
				return Enumerable.Empty<Encoding>();
			}
			finally
			{
				if (multiLanguage != null)
				{
					// Releases the COM object deterministically instead of waiting for the
					// finalizer.
					Marshal.FinalReleaseComObject(multiLanguage);
				}
			}

			// A zero code page or a confidence of zero means the slot holds no usable detection.
			bool IsValidResult(MultiLanguage.DetectEncodingInfo info)
			{
				return info.nCodePage != 0 && info.nConfidence > 0;
			}
		}

		/// <summary>
		/// Exposes the managed stream to COM as an IStream. Only Read, Seek, Stat (size only) and
		/// Write do real work. The other members do nothing.
		/// </summary>
		[ClassInterface(ClassInterfaceType.AutoDispatch)]
		private class UnmanagedIStreamAdapter : IStream
		{
			private readonly Stream _Input;

			public UnmanagedIStreamAdapter(Stream input)
			{
				_Input = input;
			}

			public void Clone(out IStream ppstm) => ppstm = null;

			public void Commit(int grfCommitFlags) { }

			public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { }

			public void LockRegion(long libOffset, long cb, int dwLockType) { }

			public void Read(byte[] pv, int cb, IntPtr pcbRead)
			{
				var read = _Input.Read(pv, 0, cb);
				if (pcbRead != IntPtr.Zero)
				{
					Marshal.WriteInt32(pcbRead, read);
				}
			}

			public void Revert() { }

			public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
			{
				// This relies on the COM seek origins (set, current, end = 0, 1, 2) matching the
				// SeekOrigin values.
				var newPosition = _Input.Seek(dlibMove, (SeekOrigin)dwOrigin);
				if (plibNewPosition != IntPtr.Zero)
				{
					Marshal.WriteInt64(plibNewPosition, newPosition);
				}
			}

			public void SetSize(long libNewSize) { }

			public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
			{
				pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG
				{
					cbSize = _Input.Length
				};
			}

			public void UnlockRegion(long libOffset, long cb, int dwLockType) { }

			public void Write(byte[] pv, int cb, IntPtr pcbWritten)
			{
				_Input.Write(pv, 0, cb);
				if (pcbWritten != IntPtr.Zero)
				{
					Marshal.WriteInt32(pcbWritten, cb);
				}
			}
		}
	}
}
