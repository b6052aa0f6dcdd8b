// Stand-in for the Windows data protection API (DPAPI) on systems that have none (.NET on Linux):
// protects data with AES-256-CBC and HMAC-SHA256 under a random key kept in a file on this machine,
// one key for the machine scope and one for the user. Unlike DPAPI the key file is guarded only by
// the file system.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Dpapi
{
    public static class DataProtection
    {
        private const int KeySize = 32;
        private const int IvSize = 16;
        private const int TagSize = 32;
        private static readonly object _KeyLock = new object();

        /// <summary>
        /// Encrypts <paramref name="userData"/>; only <see cref="Unprotect"/> on this machine (or for
        /// this user) with the same entropy gives it back.
        /// </summary>
        public static byte[] Protect(byte[] userData, byte[] optionalEntropy, bool machineScope)
        {
            if (userData == null)
                throw new ArgumentNullException(nameof(userData));

            var key = GetKey(machineScope);
            using (var aes = CreateAes(key))
            {
                aes.GenerateIV();
                byte[] cipher;
                using (var encryptor = aes.CreateEncryptor())
                    cipher = encryptor.TransformFinalBlock(userData, 0, userData.Length);

                var result = new byte[IvSize + cipher.Length + TagSize];
                Buffer.BlockCopy(aes.IV, 0, result, 0, IvSize);
                Buffer.BlockCopy(cipher, 0, result, IvSize, cipher.Length);
                var tag = ComputeTag(key, optionalEntropy, result, IvSize + cipher.Length);
                Buffer.BlockCopy(tag, 0, result, IvSize + cipher.Length, TagSize);
                return result;
            }
        }

        /// <summary>
        /// Decrypts data from <see cref="Protect"/>. Throws CryptographicException when the data was
        /// changed or protected under another key or entropy.
        /// </summary>
        public static byte[] Unprotect(byte[] encryptedData, byte[] optionalEntropy, bool machineScope)
        {
            if (encryptedData == null)
                throw new ArgumentNullException(nameof(encryptedData));
            if (encryptedData.Length < IvSize + TagSize)
                throw new CryptographicException("The data is not protected data.");

            var key = GetKey(machineScope);
            var length = encryptedData.Length - TagSize;
            var tag = ComputeTag(key, optionalEntropy, encryptedData, length);
            var difference = 0;
            for (var i = 0; i < TagSize; i++)
                difference |= tag[i] ^ encryptedData[length + i];
            if (difference != 0)
                throw new CryptographicException("The protected data is invalid or was protected under another key.");

            using (var aes = CreateAes(key))
            {
                var iv = new byte[IvSize];
                Buffer.BlockCopy(encryptedData, 0, iv, 0, IvSize);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(encryptedData, IvSize, length - IvSize);
            }
        }

        private static Aes CreateAes(byte[] key)
        {
            var aes = Aes.Create();
            var encryptionKey = new byte[KeySize];
            Buffer.BlockCopy(key, 0, encryptionKey, 0, KeySize);
            aes.Key = encryptionKey;
            return aes;
        }

        private static byte[] ComputeTag(byte[] key, byte[] entropy, byte[] data, int length)
        {
            var macKey = new byte[KeySize];
            Buffer.BlockCopy(key, KeySize, macKey, 0, KeySize);
            using (var hmac = new HMACSHA256(macKey))
            {
                entropy = entropy ?? new byte[0];
                hmac.TransformBlock(entropy, 0, entropy.Length, null, 0);
                hmac.TransformFinalBlock(data, 0, length);
                return hmac.Hash;
            }
        }

        /// <summary>
        /// Reads the key file of the scope, creating it with a random key on first use. The file is
        /// written aside and moved in place, so concurrent first uses agree on one key.
        /// </summary>
        private static byte[] GetKey(bool machineScope)
        {
            var folder = Path.Combine(Environment.GetFolderPath(machineScope ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Dpapi");
            var path = Path.Combine(folder, "protection.key");
            lock (_KeyLock)
            {
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(folder);
                    var key = new byte[2 * KeySize];
                    using (var random = RandomNumberGenerator.Create())
                        random.GetBytes(key);
                    var temporary = path + "." + Guid.NewGuid().ToString("N");
                    File.WriteAllBytes(temporary, key);
                    try
                    {
                        File.Move(temporary, path);
                    }
                    catch (IOException) when (File.Exists(path))
                    {
                        File.Delete(temporary);
                    }
                }

                return File.ReadAllBytes(path);
            }
        }
    }
}
