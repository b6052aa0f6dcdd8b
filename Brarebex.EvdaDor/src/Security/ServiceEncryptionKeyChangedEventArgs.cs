/*
 * Event data for a changed service encryption key. The raiser supplies four re-encoding or
 * decrypting delegates, and handlers call the matching public methods to convert their stored
 * strings, buffers, certificates and salted data. Each method forwards straight to its delegate
 * without checking or caching anything.
 */
using System;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.Security
{
	public sealed class ServiceEncryptionKeyChangedEventArgs : EventArgs
	{
		private readonly Func<byte[], byte[]> _TranscodeStringAction;
		private readonly Func<byte[], byte[]> _TranscodeBufferAction;
		private readonly Func<byte[], byte[], byte[]> _DecryptAndAuthenticateAction;
		private readonly Func<byte[], byte[]> _TranscodeCertificateAction;

		/// <summary>
		/// No delegate is null-checked here; a null one surfaces only when its method is called, as
		/// a `NullReferenceException`.
		/// </summary>
		public ServiceEncryptionKeyChangedEventArgs(Func<byte[], byte[]> transcodeStringAction, Func<byte[], byte[]> transcodeBufferAction, Func<byte[], byte[], byte[]> decryptAndAuthenticateAction, Func<byte[], byte[]> transcodeCertificateAction)
		{
			_TranscodeStringAction = transcodeStringAction;
			_TranscodeBufferAction = transcodeBufferAction;
			_DecryptAndAuthenticateAction = decryptAndAuthenticateAction;
			_TranscodeCertificateAction = transcodeCertificateAction;
		}

		public byte[] TranscodeString(byte[] buffer)
		{
			return _TranscodeStringAction(buffer);
		}

		public byte[] TranscodeBuffer(byte[] buffer)
		{
			return _TranscodeBufferAction(buffer);
		}

		public byte[] DecryptAndAuthenticate(byte[] input, byte[] salt)
		{
			return _DecryptAndAuthenticateAction(input, salt);
		}

		public byte[] TranscodeCertificate(byte[] serializedCertificate)
		{
			return _TranscodeCertificateAction(serializedCertificate);
		}
	}
}
