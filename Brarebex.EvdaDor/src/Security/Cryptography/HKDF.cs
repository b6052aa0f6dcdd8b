using System;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Computes derived keys based on the HKDF process described in RFC 5869.
    ///
    /// Example: 
    ///     HMACSHA256 hmac = new HMACSHA256();
    ///     HKDF hkdf = new HKDF(hmac);
    /// 
    /// The object of type HMAC is used by the HKDF to build keys. The implementations of HMAC do not allow
    /// for reuse of HMAC objects, key calculations are constraint to the state of the HMAC object and events
    /// may define its state.
    /// </summary>
    public class HKDF
    {
        /// <summary>
        /// Takes the HMAC key first and the message second.
        /// </summary>
        private readonly Func<byte[], byte[], byte[]> _KeyedHash;

        /// <summary>
        /// Initializes a new HKDF with a given HMAC. The HMAC defines which hash function is used
        /// later on.
        /// </summary>
        public HKDF(HMAC hmac)
        {
            // Each call sets Key on the shared HMAC instance before hashing, so one HKDF must not
            // be used from several threads at once.
            _KeyedHash = (key, message) =>
            {
                hmac.Key = key;
                return hmac.ComputeHash(message);
            };
        }

        /// <summary>
        /// In the extract step the salt is the HMAC key and the input key material is the message;
        /// the HMAC Key setter rejects a null salt.
        /// </summary>
        private byte[] Extract(byte[] salt, byte[] inputKeyMaterial)
        {
            return _KeyedHash(salt, inputKeyMaterial);
        }

        private byte[] Expand(byte[] prk, byte[] info, int outputLength)
        {
            // T(0) is empty, so the first block hashes only info followed by the counter 0x01.
            var lastOutput = Array.Empty<byte>();

            var outputBytes = new byte[outputLength];
            // This counts the bytes still missing. For SHA-256 with outputLength 42: T(1) fills
            // bytes 0–31, T(2) fills 32–41 with only 10 bytes copied, and the count goes 42, 10,
            // -22.
            var remainingBytes = outputLength;

            byte i = 0x01;

            // An outputLength of 0 skips the loop and returns an empty array.
            while (remainingBytes > 0)
            {
                byte[] message = new byte[lastOutput.Length + info.Length + 1];

                Array.Copy(lastOutput, 0, message, 0, lastOutput.Length);
                Array.Copy(info, 0, message, lastOutput.Length, info.Length);

                // The one-byte counter always comes last in the message: T(i-1) | info | i.
                message[message.Length - 1] = i;

                lastOutput = _KeyedHash(prk, message);

                Array.Copy(lastOutput, 0, outputBytes, outputLength - remainingBytes, Math.Min(lastOutput.Length, remainingBytes));

                remainingBytes -= lastOutput.Length;

                i++;
            }

            return outputBytes;
        }

        /// <summary>
        /// Derives a keying material using a given hash function out of well known info
        /// and keying material. The key size is derived in the process.
        /// </summary>
        /// <param name="salt">The salt. May not be null.</param>
        /// <param name="inputKeyMaterial">The keying material to derive the final key from.</param>
        /// <param name="info">Additional info the final key shall depend on.</param>
        /// <param name="outputLength">Length of output keying material.</param>
        public byte[] DeriveKey(byte[] salt, byte[] inputKeyMaterial, byte[] info, int outputLength)
        {
            // Extract must run first; Expand is keyed with the pseudorandom key it returns, not
            // with the raw input.
            var prk = Extract(salt, inputKeyMaterial);
            return Expand(prk, info, outputLength);
        }
    }
}
