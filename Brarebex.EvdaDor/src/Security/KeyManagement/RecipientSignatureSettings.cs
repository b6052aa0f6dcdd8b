using System;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
	/// <summary>
	/// Defines a recipient and a signature and encryption settings.
	/// </summary>
	public sealed class RecipientSignatureSettings
	{
		/// <summary>
		/// The recipient which the signature and encryption settings are applied to.
		/// </summary>
		public EmailAddress Address { get; }

		/// <summary>
		/// Signature and encryption settings for encryption / signing.
		/// </summary>
		public SigningAndEncryptionSettings Settings { get; }

		/// <summary>
		/// Creates a new instance of the <see cref="RecipientSignatureSettings"/> class
		/// </summary>
		/// <param name="address">The recipient which the signature and encryption settings are applied to.</param>
		/// <param name="settings">Signature and encryption settings for encryption / signing.</param>
		public RecipientSignatureSettings(EmailAddress address, SigningAndEncryptionSettings settings)
		{
			// Both values are mandatory, so a recipient always has an address and a complete
			// settings object.
			Address = address ?? throw new ArgumentNullException(nameof(address));
			Settings = settings ?? throw new ArgumentNullException(nameof(settings));
		}
	}
}
