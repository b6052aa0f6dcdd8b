using System;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a serialized key entry.
	/// </summary>
	[Serializable]
	public class SerializedKeyEntry
	{
		/// <summary>
		/// Gets or sets the binary key
		/// </summary>
		[CanBeNull] // can legitimately be null for Certificate type while loading a certificate failed
		public byte[] Key { get; set; }

		/// <summary>
		/// Gets or sets the key <see cref="CertificateLoadResult">load result</see>.
		/// </summary>
		public CertificateLoadResult LoadResult { get; set; }

		/// <summary>
		/// Gets or sets the key thumbprint.
		/// </summary>
		public string Thumbprint { get; set; }

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Gets or sets the type of the key.
		/// </summary>
		public KeyType KeyType { get; set; }

		/// <summary>
		/// Returns a <see name="string"/> containing the name of the X509Certificate embedded in this
		/// <see cref="SerializedKeyEntry"/>, a "None" string or an error message.
		/// </summary>
		/// <returns>the name.</returns>
		public override string ToString()
		{
			switch (LoadResult)
			{
				case CertificateLoadResult.Corrupted:
					return $"{KeyType} {Thumbprint} (Corrupted: {ErrorMessage})";
				case CertificateLoadResult.NoCertificateSelected:
					// This case ignores key type and thumbprint.
					return "None";
				case CertificateLoadResult.NotFound:
					// NotFound also reports "Corrupted", but without any error message.
					return $"{KeyType} {Thumbprint} (Corrupted)";
				case CertificateLoadResult.Success:
					// Only X509Certificate keys are parsed. Every other key type that loaded
					// successfully is shown as a PGP key.
					if (KeyType == KeyType.X509Certificate)
					{
						return FormatX509Certificate();
					}
					else
					{
						return $"PGP key with footprint {Thumbprint}";
					}
				default:
					return $"{KeyType} {Thumbprint} ({LoadResult})";
			}
		}

		private string FormatX509Certificate()
		{
			// Key is parsed only here, on each call. A null or malformed Key makes
			// X509Certificate2 throw, so ToString can throw for a Success entry.
			var certificate = new X509Certificate2(Key);
			return certificate.Subject;
		}
	}
}
