using System;
using System.Security.Cryptography;
using System.Text;

namespace Brarebex.EvdaDor.Trust
{
	/// <summary>
	/// Contains the logic for the level of trust hash algorithm. See <see cref="CreateHash" /> for details.
	/// </summary>
	public static class LevelOfTrustHash
	{
		/// <summary>
		/// Creates a hash value from a given input value.
		/// Steps:
		/// <list type="number">
		///	<item>
		/// Convert all input characters to lower case using the invariant culture <see cref="string.ToLowerInvariant"/>
		/// </item>
		/// <item>
		/// Convert the input string into a byte array using the <see cref="Encoding.UTF8"/> <see cref="Encoding"/>.
		/// </item>
		/// <item>
		/// Compute a <see cref="SHA384"/> hash for the passed in <paramref name="input"/> string.
		/// </item>
		/// <item>
		/// Perform a <see cref="BitConverter.ToInt64"/> conversion and return the result.
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="input">The input value to produce a hash for.</param>
		/// <returns>A hash value computed from the <paramref name="input"/> value.</returns>
		public static long CreateHash(string input)
		{
			// Lower-casing with the invariant culture makes the hash case-insensitive and
			// independent of the current culture; a null input throws.
			byte[] hashedExternalId = Encoding.UTF8.GetBytes(input.ToLowerInvariant());
			using (SHA384 crypto = SHA384.Create())
			{
				// Only the first 8 of the 48 SHA384 bytes are used. BitConverter follows the
				// machine byte order, so stored hashes only match across machines of the same
				// endianness.
				return BitConverter.ToInt64(crypto.ComputeHash(hashedExternalId, 0, hashedExternalId.Length), 0);
			}
		}
	}
}
