using System;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Extentions for the .NET <see cref="RSA"/>
    /// </summary>
    public static class RSAExtension
    {
        /// <summary>
        /// Checks if the private key used in RSA is for encryption
        /// </summary>
        /// <param name="rsa">RSA instance to check</param>
        /// <returns>If the private key is set for encryption</returns>
        public static bool IsEncryptionKey(this RSA rsa)
        {
            if (rsa == null)
            {
                throw new ArgumentNullException(nameof(rsa));
            }

            // A CNG key that does not allow decryption returns false; every other RSA implementation,
            // and CNG keys with that flag, return true.
            if (rsa is RSACng cng && !cng.Key.KeyUsage.HasFlag(CngKeyUsages.Decryption))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes the private key of this <see cref="RSA"/> instance plain text exportable if supported.
        /// </summary>
        /// <param name="instance">The instance to update.</param>
        /// <returns>The updated instance, if supported or the original instance.</returns>
        public static RSA WithPlaintextExportableKeyMaterial(this RSA instance)
        {
            if (instance is RSACng cng)
            {
                // This changes the export policy of the underlying CNG key itself, not a copy, so
                // it affects everyone else using that key handle.
                cng.Key.SetProperty(CngProperty);
            }

            return instance;
        }

        /// <summary>
        /// Bit value for allowing plaintext export in the CNG "Export Policy" property.
        /// </summary>
        private const int PlaintextExportable = 0b10;

        /// <summary>
        /// One shared property instance is fine here because it holds only a fixed four-byte policy
        /// value, encoded in the platform byte order.
        /// </summary>
        private static readonly CngProperty CngProperty = new CngProperty("Export Policy", BitConverter.GetBytes(PlaintextExportable), CngPropertyOptions.None);
    }
}
