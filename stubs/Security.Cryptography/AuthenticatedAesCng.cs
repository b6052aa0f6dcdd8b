// Stand-in for the CNG add-on library that gave AES-GCM as a SymmetricAlgorithm under the name
// "AuthenticatedAES"; no package registry serves it. BouncyCastle does the AES-GCM work. The
// encryptor appends the tag to the cipher text and the decryptor checks it there.
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace Security.Cryptography
{
    /// <summary>
    /// A symmetric algorithm with an authentication tag.
    /// </summary>
    public interface IAuthenticatedSymmetricAlgorithm
    {
        /// <summary>
        /// The tag length in bits.
        /// </summary>
        int TagSize { get; set; }
    }

    /// <summary>
    /// AES in Galois/Counter mode.
    /// </summary>
    public sealed class AuthenticatedAesCng : SymmetricAlgorithm, IAuthenticatedSymmetricAlgorithm
    {
        public AuthenticatedAesCng()
        {
            LegalKeySizesValue = new[] { new KeySizes(128, 256, 64) };
            LegalBlockSizesValue = new[] { new KeySizes(128, 128, 0) };
            BlockSizeValue = 128;
            KeySizeValue = 256;
            TagSize = 128;
        }

        public int TagSize { get; set; }

        /// <summary>
        /// The GCM nonce, usually 12 bytes, so it is not bound to the block size.
        /// </summary>
        public override byte[] IV
        {
            get
            {
                if (IVValue == null)
                    GenerateIV();
                return (byte[])IVValue.Clone();
            }
            set => IVValue = (byte[])(value ?? throw new ArgumentNullException(nameof(value))).Clone();
        }

        public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) => new GcmTransform(true, rgbKey, rgbIV, TagSize);

        public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) => new GcmTransform(false, rgbKey, rgbIV, TagSize);

        public override void GenerateIV() => IVValue = Random(12);

        public override void GenerateKey() => KeyValue = Random(KeySizeValue / 8);

        private static byte[] Random(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return bytes;
        }

        private sealed class GcmTransform : ICryptoTransform
        {
            private readonly GcmBlockCipher _Cipher = new GcmBlockCipher(new AesEngine());

            public GcmTransform(bool encrypt, byte[] key, byte[] nonce, int tagSize)
            {
                _Cipher.Init(encrypt, new AeadParameters(new KeyParameter(key), tagSize, nonce));
            }

            public int InputBlockSize => 16;

            public int OutputBlockSize => 16;

            public bool CanTransformMultipleBlocks => true;

            public bool CanReuseTransform => false;

            public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
                => _Cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);

            public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
            {
                var output = new byte[_Cipher.GetOutputSize(inputCount)];
                var length = _Cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, output, 0);
                try
                {
                    length += _Cipher.DoFinal(output, length);
                }
                catch (Org.BouncyCastle.Crypto.InvalidCipherTextException e)
                {
                    throw new CryptographicException(e.Message, e);
                }
                Array.Resize(ref output, length);
                return output;
            }

            public void Dispose()
            {
            }
        }
    }
}
