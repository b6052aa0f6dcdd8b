/*
 * Immutable description of one PGP subkey: its algorithm, its sign and encrypt abilities, its
 * length, its enabled and revoked state, and its key id.
 */
using System;


namespace Brarebex.EvdaDor.Security
{
	public sealed class PgpSubkeyDescription
	{
		public bool IsEnabled { get; private set; }

		public bool IsRevoked { get; private set; }

		public PgpKeyAlgorithm Type { get; private set; }

		public bool CanSign { get; private set; }

		public bool CanEncrypt { get; private set; }

		public int KeyLength { get; private set; }

		public string KeyId { get; private set; }

		/// <summary>
		/// Several boolean parameters sit next to each other, so positional callers must keep this
		/// exact order.
		/// </summary>
		public PgpSubkeyDescription(PgpKeyAlgorithm type, bool canSign, bool canEncrypt, int keyLength, bool isEnabled, bool isRevoked, string keyId)
		{
			Type = type;
			CanSign = canSign;
			CanEncrypt = canEncrypt;
			KeyLength = keyLength;
			IsEnabled = isEnabled;
			IsRevoked = isRevoked;
			KeyId = keyId;
		}
	}
}
