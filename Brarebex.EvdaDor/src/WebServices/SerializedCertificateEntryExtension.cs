using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.IO;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Represents extensions dealing with <see cref="SerializedKeyEntry"/> instances.
    /// </summary>
    public static class SerializedCertificateEntryExtension
    {
        /// <summary>
        /// Converts a <see cref="SerializedKeyEntry"/> to a <see cref="SerializedKeyEntry.Thumbprint"/>.
        /// </summary>
        /// <param name="request">A SerializedKeyEntry instance</param>
        /// <returns>The thumbprint of the request.</returns>
        public static string ConvertToCertificateThumbprint(this SerializedKeyEntry request)
        {
            // Only null is rejected here; an entry with neither a thumbprint nor key material
            // yields null instead of throwing.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // A stored thumbprint wins over the key bytes, so the key is not parsed when a
            // thumbprint is already present.
            if (request.Thumbprint.IsNotNullOrEmpty())
            {
                return request.Thumbprint;
            }

            if (request.Key == null)
            {
                return null;
            }

            // Parsing the key bytes can throw for data that is not a certificate; this method does
            // not catch that.
            return new X509Certificate2(request.Key).Thumbprint;
        }

        /// <summary>
        /// Resolves a <see cref="SerializedKeyEntry"/> from a thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint. This may be null or empty.</param>
        /// <param name="certificateResolver">A callback for resolving certificates from thumbprints.</param>
        /// <returns>An initialized <see cref="SerializedKeyEntry"/>.</returns>
        public static SerializedKeyEntry ConvertToCertificateEntry(this string thumbprint, Func<string, X509Certificate2> certificateResolver)
        {
            if (certificateResolver == null)
            {
                throw new ArgumentNullException(nameof(certificateResolver));
            }

            // The resolver may return null for an unknown thumbprint; the null-conditional turns
            // that into a null byte array, which LoadCertificate reports as NotFound.
            var result = LoadCertificate<SerializedKeyEntry>(thumbprint, t => certificateResolver(t)?.Export(X509ContentType.Cert));
            // KeyType is set even when loading failed or nothing was selected, so callers must
            // check LoadResult rather than KeyType.
            result.KeyType = KeyType.X509Certificate;

            return result;
        }

        /// <summary>
        /// Resolves a <see cref="SerializedKeyEntry"/> from a thumbprint.
        /// </summary>
        /// <param name="thumbprint">The thumbprint. This may be null or empty.</param>
        /// <param name="certificateResolver">A callback for resolving certificates from thumbprints.</param>
        /// <returns>An initialized <see cref="SerializedKeyEntry"/>.</returns>
        public static SerializedKeyEntry ConvertToCertificateEntry(this string thumbprint, Func<string, IX509CertificateInfo> certificateResolver)
        {
            if (certificateResolver == null)
            {
                throw new ArgumentNullException(nameof(certificateResolver));
            }

            var result = LoadCertificate<SerializedKeyEntry>(thumbprint, t => certificateResolver(t)?.SerializedCertificate.Value);
            result.KeyType = KeyType.X509Certificate;

            return result;
        }

        /// <summary>
        /// Resolves a <see cref="SerializedKeyEntry"/> from a thumbprint.
        /// </summary>
        /// <param name="footprint">The thumbprint. This may be null or empty.</param>
        /// <param name="certificateResolver">A callback for resolving certificates from thumbprints.</param>
        /// <returns>An initialized <see cref="SerializedKeyEntry"/>.</returns>
        public static SerializedKeyEntry ConvertToCertificateEntry(this string footprint, Func<string, IPgpKey> certificateResolver)
        {
            if (certificateResolver == null)
            {
                throw new ArgumentNullException(nameof(certificateResolver));
            }
            // For PGP keys the string is a footprint rather than a certificate thumbprint, but it
            // goes through the same loader and lands in Thumbprint.
            var result = LoadCertificate<SerializedKeyEntry>(footprint, t => certificateResolver(t)?.SerializedPublicKey);
            result.KeyType = KeyType.PgpKey;

            return result;
        }

        /// <summary>
        /// Never throws and never returns null: a null or empty thumbprint, a missing key and a
        /// resolver exception each map to their own LoadResult.
        /// </summary>
        private static T LoadCertificate<T>(string thumbprint, Func<string, byte[]> certificateResolver) where T : SerializedKeyEntry, new()
        {
            var result = new T();

            if (thumbprint.IsNullOrEmpty())
            {
                result.LoadResult = CertificateLoadResult.NoCertificateSelected;
                return result;
            }

            try
            {
                var certificate = certificateResolver(thumbprint);

                // The thumbprint is recorded before the null check so that NotFound results still
                // show which key was looked up.
                result.Thumbprint = thumbprint;

                if (certificate != null)
                {
                    result.Key = certificate;
                    result.LoadResult = CertificateLoadResult.Success;
                    return result;
                }

                result.LoadResult = CertificateLoadResult.NotFound;
                return result;
            }
            catch (Exception exception)
            {
                // Any exception from the resolver is treated as corrupted key data; only its
                // message is kept, not the exception itself.
                result.Thumbprint = thumbprint;
                result.ErrorMessage = exception.Message;
                result.LoadResult = CertificateLoadResult.Corrupted;

                return result;
            }
        }
    }
}
