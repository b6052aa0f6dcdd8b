using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using InfiniTec.Collection.Generic;

using Brarebex.Asn1.Primitives;
using Brarebex.Net;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special;
using Brarebex.EvdaDor.WebServices;
using Brarebex.Security.Cryptography;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;

using Oids = Brarebex.Security.Cryptography.Keys.Oids;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public static class X509Certificate2Extension
    {
        /// <summary>
        /// This is CRYPT_E_NOT_FOUND, as the signed int that Marshal.GetLastWin32Error returns.
        /// </summary>
        private const int CryptErrorNotFound = unchecked((int)0x80092004);

        private const uint PropertyNotFoundErrorNumber = 0x80092004;
        private static readonly ConcurrentDictionary<string, CacheEntry<X509Certificate4>> _CertificateCache = new ConcurrentDictionary<string, CacheEntry<X509Certificate4>>();

        private static readonly IEnumerable<string> KnownDomainSignatureNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                                                                                   {
                                                                                       "domain-signing-authority",
                                                                                       "domain-confidentiality-authority",
                                                                                       "Secure Mail Gateway",
                                                                                       "E-mail Gateway",
                                                                                       "Automatic Mail Signature",
                                                                                       "Automatische Mail Signatur",
                                                                                       "Mail Encryption",
                                                                                       "Mailverschlüsselung",
                                                                                       "Archive Services",
                                                                                       "Archivservice"
                                                                                   };

        private static readonly TimeSpan MaxCacheEntryAge = TimeSpan.FromMinutes(15);

        static X509Certificate2Extension()
        {
            // The cleanup runs every 15 minutes, matching MaxCacheEntryAge, so an entry can live
            // for up to about 30 minutes. Returning true keeps the callback registered.
            InfiniTec.Threading.Dispatcher.RegisterRecurringCallback(TimeSpan.FromMinutes(15), CleanupCache);
        }

        internal static X509ChainStatusFlags ErrosToIgnore { get; set; }

        private static bool CleanupCache()
        {
            // The snapshot from Execute lets entries be removed while iterating. Entries older
            // than 15 minutes are dropped on each run.
            foreach (var cacheEntry in _CertificateCache.Where(cacheEntry => cacheEntry.Value.Age > MaxCacheEntryAge).Execute())
            {
                _CertificateCache.TryRemove(cacheEntry.Key);
            }

            return true;
        }

        public static string GetDisplayName(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            string friendlyName = ((Asn1X500DistinguishedName)certificate.SubjectName).GetFriendlyIssuedToName();
            if (friendlyName.IsNotNullOrEmpty())
            {
                return friendlyName;
            }

            X509SubjectAlternativeName alternativeNames = certificate.GetSubjectAlternativeName();

            // This fallback runs only when the subject has no friendly name. It returns the first
            // SAN value of any kind, or null when there is none.
            return alternativeNames?.Names.FirstOrDefault()?.Value;
        }

        public static X509Certificate2 GetSslCapableInstance(this X509Certificate2 instance)
        {
            try
            {
                // The certificate is re-created from its PFX export to obtain a fresh instance for
                // TLS. If the export fails, for example with a non-exportable key, the original
                // instance is returned unchanged.
                return instance != null ? new X509Certificate2(instance.Export(X509ContentType.Pfx)) : null;
            }
            catch
            {
                return instance;
            }
        }

        /// <summary>
        /// Gets the type of the public key algorithm.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <returns>The type of the public key algorithm.</returns>
        public static X509CertificateKeyType GetKeyType(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            OidSlim oid = new OidSlim(certificate.GetKeyAlgorithm());

            // Any algorithm OID other than EC, Ed25519 or X25519 is reported as RSA, including
            // unknown ones.
            if (oid == Oids.PublicKeys.ECPublicKey)
            {
                return X509CertificateKeyType.Ecdsa;
            }
            if (oid == Oids.PublicKeys.Ed25519)
            {
                return X509CertificateKeyType.Ed25519;
            }
            if (oid == Oids.PublicKeys.X25519)
            {
                return X509CertificateKeyType.X25519;
            }

            return X509CertificateKeyType.Rsa;
        }

        /// <summary>
        /// Gets the Authority Key Identifier of the specified certificate.
        /// See https://tools.ietf.org/html/rfc3280#section-4.2.1.1
        /// </summary>
        /// <param name="certificate">The certificate from which to read the Authority Key Identifier.</param>
        /// <returns>The requested extension.</returns>
        public static Asn1X509AuthorityKeyIdentifier GetAuthorityKeyIdentifier(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            Oid identifier = Asn1X509AuthorityKeyIdentifier.ObjectIdentifier;
            // SingleOrDefault throws if the certificate holds more than one Authority Key
            // Identifier extension, while a missing one gives null.
            X509Extension extension = certificate.Extensions.Cast<X509Extension>().SingleOrDefault(x => x.Oid.Value == identifier.Value);

            if (extension == null)
            {
                return null;
            }

            using (MemoryStream stream = new MemoryStream(extension.RawData))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                return new Asn1X509AuthorityKeyIdentifier(reader);
            }
        }

        /// <summary>
        /// Gets the subject alternative name extension of the certificate, or null when it has none.
        /// </summary>
        public static X509SubjectAlternativeName GetSubjectAlternativeName(this X509Certificate2 certificate)
        {
            X509Extension extension = certificate.Extensions[X509SubjectAlternativeName.ObjectIdentifier.Value];

            return extension == null ? null : new X509SubjectAlternativeName(extension, extension.Critical);
        }

        /// <summary>
        /// Gets the subjects email addresses.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <returns></returns>
        public static IReadOnlyCollection<EmailAddress> GetAssociatedEmailAddresses(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            X509SubjectAlternativeName alternativeNames = certificate.GetSubjectAlternativeName();
            X500DistinguishedName subjectName = null;
            try
            {
                subjectName = certificate.SubjectName;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Failed to get the subject name for the certificate with the thumbprint {certificate.Thumbprint}. Error: {ex.Message}", ex);
            }
            // GetSubjectAlternativeName may return null, and alternativeNames is passed on without
            // a null check. The subject name is included so that addresses are drawn from it as
            // well as from the SAN. Failures while reading the subject are rethrown with the
            // thumbprint for diagnosis.
            return alternativeNames.GetEmailAddresses(subjectName);
        }

        /// <summary>
        /// Returns the DNS alternative names of a certificate.
        /// </summary>
        public static IReadOnlyCollection<string> GetAssociatedDnsNames(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            // A missing SAN gives an empty list. Duplicates differing only in case are removed,
            // and the first occurrence is kept.
            return (certificate.GetSubjectAlternativeName()?.Names)
                              .EmptyIfNull()
                              .OfType<SubjectAlternativeDnsName>()
                              .NotNull()
                              .Select(e => e.Value)
                              .Distinct(StringComparer.OrdinalIgnoreCase)
                              .ToList();
        }

        /// <summary>
        /// Returns the DNS alternative names of a certificate.
        /// </summary>
        public static IReadOnlyCollection<string> GetAssociatedDnsNames(this IX509CertificateInfo certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            List<string> result = new List<string>();
            if (certificate.AlternativeNames != null)
            {
                result.AddRange(certificate.AlternativeNames.OfType<SubjectAlternativeDnsName>()
                                           .NotNull()
                                           .Select(e => e.Value)
                                           .Distinct(StringComparer.OrdinalIgnoreCase));
            }

            return result;
        }

        /// <summary>
        /// Checks if the certificate is a domain certificate.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <returns>True if the certificate is a domain certificate.</returns>
        public static bool IsDomainCertificate(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            // True as soon as any CN component equals one of the known gateway names, ignoring
            // case. With no match, FirstOrDefault yields false.
            return Asn1X500DistinguishedName.FromX500DistinguishedName(certificate.SubjectName).Items
                                                                                                                            .OfType<Asn1X500DistinguishedNameComponent>()
                                                                                                                            .Where(component => Equals(component.Qualifier, WellknownX500NameComponentQualifiers.CommonName)
                                                                                                                                                && KnownDomainSignatureNames.Contains(component.Value, StringComparer.OrdinalIgnoreCase))
                                                                                                                            .Select(component => true)
                                                                                                                            .FirstOrDefault();
        }

        /// <summary>
        /// Returns the value of the extension X509SubjectKeyIdentifier.
        /// </summary>
        public static string GetSubjectKeyIdentifier(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            return certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault()?.SubjectKeyIdentifier;
        }

        /// <summary>
        /// Returns the identifier of the subject key.
        /// </summary>
        public static byte[] GetSubjectKeyIdentifierBytes(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            X509SubjectKeyIdentifierExtension x509SubjectKeyIdentifierExtension = certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault();

            if (x509SubjectKeyIdentifierExtension == null)
            {
                return null;
            }

            // RawData holds the DER OCTET STRING wrapper, which is unwrapped to the bare
            // identifier bytes.
            using (var stream = new MemoryStream(x509SubjectKeyIdentifierExtension.RawData))
            using (var reader = new BinaryReader(stream))
            {
                return new Asn1OctetString(reader).GetValue();
            }
        }

        public static IEnumerable<Uri> GetCrlDistributionPointsAndOcspEndpoints(this X509Certificate2 certificate)
        {
            // The output is OCSP URLs from AIA and CRL URLs from distribution points, in extension
            // order. The method is lazy, so parsing errors surface while enumerating, not at the
            // call.
            foreach (X509Extension extension in certificate.Extensions)
            {
                if (extension.Oid == Oids.Attributes.AuthorityInformationAccess)
                {
                    using (MemoryStream stream = new MemoryStream(extension.RawData))
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        Asn1X509AuthorityInformationAccess aia = new Asn1X509AuthorityInformationAccess(reader);
                        foreach (Uri endpoint in aia.OcspEndpoints)
                        {
                            yield return endpoint;
                        }
                    }
                }

                else if (extension.Oid == Oids.Attributes.X509CrlDistributionPoints)
                {
                    using (MemoryStream stream = new MemoryStream(extension.RawData))
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        Asn1X509CrlDistributionPoints crl = new Asn1X509CrlDistributionPoints(reader);
                        foreach (Uri url in crl.Urls)
                        {
                            yield return url;
                        }
                    }
                }
            }
        }

        public static bool IsEmailKeyAgreementCertificate(this X509Certificate2 certificate)
        {
            // True when KeyAgreement is set, when there is no Key Usage extension, or when the
            // extension cannot be read.
            return certificate.HasKeyUsage(X509KeyUsageFlags.KeyAgreement) != false; // see the comment in IsKeyEncryptionCertificate.
        }

        public static bool IsEmailEncryptionOrKeyAgreementCertificate(this X509Certificate2 certificate)
        {
            // NSP must be able to handle all email key exchange certificates which Outlook today will allow as encryption certificate for emails.
            return certificate.IsEmailKeyAgreementCertificate() || certificate.IsKeyEncryptionCertificate();
        }

        public static bool IsKeyEncryptionCertificate(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            try
            {
                // The RSA key is checked only when it is CNG. If the key lacks Decryption usage,
                // the result is false regardless of the certificate's Key Usage. Any failure while
                // reading the key is swallowed, and the decision falls to the certificate flags.
                using (RSA rsa = certificate.GetRSAPublicKey())
                {
                    // Version 16.1.0: With the introduction of RSA-OAEP, the key identity check for RSA keys must not be performed as usually, but the
                    // optional key usage flags must be checked.
                    // See https://tools.ietf.org/html/rfc8017#section-3.1 for more details about OAEP.
                    // Fallback is to certificates who are not fitting this requirement like RSA-PKCS keys.

                    if (rsa is RSACng cngRsaKey)
                    {
                        if ((cngRsaKey.Key.KeyUsage & CngKeyUsages.Decryption) == 0)
                        {
                            // The certificate can't be used for encryption
                            return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // The X509KeyUsageFlags.DataEncipherment should be ignored for email certificates. See CAPI2 behavior for details.
            return certificate.HasKeyUsage(X509KeyUsageFlags.KeyEncipherment) != false; // HasKeyUsage can return null: asume the keys are ok in this case because there is no key usage flag set in the certificate.
        }

        public static bool IsEmailSigningCertificate(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            // Either DigitalSignature or NonRepudiation qualifies, and a missing or unreadable Key
            // Usage counts as both.
            return certificate.HasKeyUsage(X509KeyUsageFlags.DigitalSignature) != false // digital signature or --- see the comment in IsKeyEncryptionCertificate ---
                   || certificate.HasKeyUsage(X509KeyUsageFlags.NonRepudiation) != false; // non repudiation
        }

        /// <summary>
        /// requiredExtendedKeyUsages must not be null. With no EKU extension the result is always
        /// true. matchAny picks between needing any of the OIDs and needing all of them.
        /// </summary>
        public static bool HasExtendedKeyUsages(this X509Certificate2 certificate, IEnumerable<Oid> requiredExtendedKeyUsages, bool matchAny)
        {
            if (requiredExtendedKeyUsages == null)
            {
                throw new ArgumentNullException(nameof(requiredExtendedKeyUsages));
            }

            X509EnhancedKeyUsageExtension enhancedKeyUsagesExtension = certificate.GetEnhancedKeyUsageExtension();

            if (enhancedKeyUsagesExtension == null)
            {
                // No extension, no restrictions
                return true;
            }

            if (matchAny == false)
            {
                return enhancedKeyUsagesExtension.HasAll(requiredExtendedKeyUsages);
            }

            return enhancedKeyUsagesExtension.HasAny(requiredExtendedKeyUsages);
        }

        public static X509EnhancedKeyUsageExtension GetEnhancedKeyUsageExtension(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            return certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault();
        }

        /// <summary>
        /// Checks whether or not the given FQDN value matches the subject alternative names of the certificate.
        /// </summary>
        public static bool MatchesDnsHostName(this X509Certificate2 x509Certificate2, string value)
        {
            if (x509Certificate2 == null)
            {
                throw new ArgumentNullException(nameof(x509Certificate2));
            }
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(value));
            }

            IReadOnlyCollection<string> subjectAlternativeNames = x509Certificate2.GetAssociatedDnsNames();

            // Short circuit on illegal search values
            if (value.StartsWith("*", StringComparison.Ordinal))
            {
                return false;
            }

            foreach (string alternativeName in subjectAlternativeNames)
            {
                // Don't accept "*" as subject alternative name.
                if (alternativeName == "*" || alternativeName == "*.")
                {
                    continue;
                }

                // We don't fully validate "domainname.*" here because we would only get that if a siloed email domain name like example.*
                // is used, which is a rather seldom case to support. Siloed email domains normally use something like "example.com", "example.net",
                // "example.org", "example.de", but never "example.*" because then anyone could create an email address like "user@example.rocks".
                if (alternativeName.StartsWith("*."))
                {
                    // Find the first dot, its likely the one after the hostname.
                    int indexOfDot = value.IndexOf(".", StringComparison.Ordinal);

                    // A dot is a must for wildcard certificate to apply. Host names like *.de will never apply.
                    // A dot at the end of the last value would be no valid FQDN either.
                    if (indexOfDot == -1 || indexOfDot == value.Length - 1)
                    {
                        return false;
                    }

                    // If we found a dot, compare the second half of both values.
                    if (string.Equals(value.Substring(indexOfDot + 1), alternativeName.Substring(2), StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    // If the wildcard does not match, the loop goes on to the remaining names.
                    continue;
                }

                // Standard case, compare the values directly.
                if (string.Equals(alternativeName, value, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null when reading the key usage throws CryptographicException. Callers compare
        /// with "!= false", so null counts as permitted and "== false" counts only an explicit
        /// absence.
        /// </summary>
        public static bool? HasKeyUsage(this X509Certificate2 certificate, X509KeyUsageFlags keyUsage)
        {
            try
            {
                return (certificate.GetKeyUsage() & keyUsage) != 0;
            }
            catch (CryptographicException)
            {
            }

            return null;
        }

        /// <summary>
        /// Gets the X509 Key Usage of the specified certificate.
        /// See https://msdn.microsoft.com/en-us/library/system.security.cryptography.x509certificates.x509keyusageextension.aspx
        /// </summary>
        /// <param name="certificate">The certificate from which to read the Key Usage.</param>
        /// <returns>The requested extension.</returns>
        public static X509KeyUsageFlags GetKeyUsage(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            X509KeyUsageExtension extension = certificate.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
            try
            {
                // With no Key Usage extension every flag bit is set, so any HasKeyUsage check
                // passes. A missing extension places no restriction on usage.
                return extension?.KeyUsages ?? (X509KeyUsageFlags)~0; // This will set all bits to 1.
            }
            catch (CryptographicException)
            {
                // An unreadable Key Usage extension is treated the same as a missing one: all bits
                // are set and every usage is allowed.
                return (X509KeyUsageFlags)~0; // This will set all bits to 1.
            }
        }

        /// <summary>
        /// Gets the type for a given certificate.
        /// </summary>
        /// <param name="certificate">The certificate of which the type should be determined.</param>
        /// <returns>The type of the certificate, one of Root, Intermediate, or End</returns>
        public static CertificateType GetCertificateType(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            X509BasicConstraintsExtension extension = certificate.Extensions.OfType<X509BasicConstraintsExtension>().FirstOrDefault();

            // Any certificate carrying a private key is classified as End before Basic Constraints
            // or key identifiers are looked at, even a self-signed CA.
            if (certificate.HasPrivateKey)
            {
                // Certificates with the private key will never be the root certificate.
                return CertificateType.End;
            }

            // A leaf is either an explicit Basic Constraints CA=false, or no Basic Constraints
            // plus a Key Usage that lacks KeyCertSign. A missing or unreadable Key Usage yields
            // null here, not false, so it falls through to the self-reference checks.
            if (extension != null && extension.CertificateAuthority == false ||
                extension == null && certificate.HasKeyUsage(X509KeyUsageFlags.KeyCertSign) == false)
            {
                // The Basic Constraints just say that the certificate is not a CA but a leaf.
                return CertificateType.End;
            }

            Asn1X509AuthorityKeyIdentifier authorityKeyIdentifier = certificate.GetAuthorityKeyIdentifier();
            if (authorityKeyIdentifier != null)
            {
                // Self-reference by key: the certificate is a root when the authority key
                // identifier equals its own subject key identifier, compared case-insensitively as
                // strings. An empty identifier never matches.
                if (((string)authorityKeyIdentifier.KeyIdentifier).IsNotNullOrEmpty()
                    && authorityKeyIdentifier.KeyIdentifier.Equals(certificate.GetSubjectKeyIdentifier(), StringComparison.OrdinalIgnoreCase))
                {
                    // Root certificates point to themselves.
                    return CertificateType.Root;
                }

                // Self-reference by issuer and serial: the AKI names this certificate's own issuer
                // and its own serial number.
                if (authorityKeyIdentifier.SerialNumber != null
                    && authorityKeyIdentifier.IssuerName != null
                    && authorityKeyIdentifier.IssuerName.Value == certificate.IssuerName.Name
                    && authorityKeyIdentifier.SerialNumber == (CertificateSerialNumber)certificate)
                {
                    // Root certificates point to themselves.
                    return CertificateType.Root;
                }
            }
            else
            {
                // No authority hits. The issuer is the same as the subject.
                // The definition according javacard.securitypki is
                // > Issuer and subject [distinguished names] must be bit-wise equal up to and including the possible empty first
                // > attribute of the subject of the CA
                // where the possible empty first attribute is the domain component (DC). Therefore we omit that comparison
                // because the issuer name and subject name will never have a DC but could have the same values.
                // Furthermore we use the property Subject/Issuer and not the property SubjectName/IssuerName.
                // The Subject/Issuer does provide a certificate-agnostic sub entities and get entry values delimited by a
                // separator of choice while the SubjectName/IssuerName provides a more X509 X500 Distinguished Name-aware
                // sub entities and get entry values based on Oids.
                if (certificate.Issuer == certificate.Subject)
                {
                    return CertificateType.Root;
                }
            }

            // A CA certificate that does not refer to itself is an intermediate. Without Basic
            // Constraints it defaults to End, even when KeyCertSign is set.
            return extension != null && extension.CertificateAuthority ? CertificateType.Intermediate : CertificateType.End;
        }

        /// <summary>
        /// Gets a value indicating whether the certificate has the extension X509CrlDistributionPoints.
        /// </summary>
        public static bool HasCrlLDistributionPoints(this X509Certificate2 certificate2)
        {
            if (certificate2 == null)
            {
                throw new ArgumentNullException(nameof(certificate2));
            }

            return certificate2.Extensions.OfType<X509Extension>().Any(x => x.Oid == Oids.Attributes.X509CrlDistributionPoints);
        }

        /// <summary>
        /// Retrieves the CSP key information for the specified certificate.
        /// See http://msdn2.microsoft.com/en-us/library/system.security.cryptography.cspparameters.aspx.
        /// </summary>
        /// <param name="certificate">The certificate from which to read the key information.</param>
        /// <param name="parameters">An instance of class CspParameters containing the key information specififed in the certificate.</param>
        /// <returns>Returns <b>true</b> if the key information could be read, <b>false</b> otherwise.</returns>
        private static bool TryGetKeyInfo(X509Certificate2 certificate, out CspParameters parameters)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            IntPtr ptr = IntPtr.Zero;
            uint propertyLength = 0;

            // Test property size
            if (!SafeNativeMethods.CertGetCertificateContextProperty(certificate.Handle, CryptParameter.KeyProvInfo, ptr, ref propertyLength))
            {
                // Check for any error other than PropertyNotFound error.
                if (Marshal.GetLastWin32Error() != CryptErrorNotFound)
                {
                    throw new CryptographicException(Marshal.GetLastWin32Error());
                }

                // If not found, return false.
                parameters = null;
                return false;
            }

            try
            {
                // Attempt to load property into IntPtr
                ptr = SafeNativeMethods.LocalAlloc(0, new IntPtr(propertyLength));

                if (!SafeNativeMethods.CertGetCertificateContextProperty(certificate.Handle, CryptParameter.KeyProvInfo, ptr, ref propertyLength))
                {
                    // Check for any error other than PropertyNotFound error.
                    if (Marshal.GetLastWin32Error() != CryptErrorNotFound)
                    {
                        throw new CryptographicException(Marshal.GetLastWin32Error());
                    }

                    // If not found, return false.
                    parameters = null;
                    return false;
                }

                // Get CryptKeyProviderInformation from memory.
                SafeNativeMethods.CryptKeyProvInfo keyProvInfo = (SafeNativeMethods.CryptKeyProvInfo)Marshal.PtrToStructure(ptr, typeof(SafeNativeMethods.CryptKeyProvInfo));

                // Store key info to CspParameters.
                parameters = new CspParameters
                             {
                                 ProviderName = keyProvInfo.pwszProvName,
                                 KeyContainerName = keyProvInfo.pwszContainerName,
                                 ProviderType = (int)keyProvInfo.dwProvType,
                                 KeyNumber = (int)keyProvInfo.dwKeySpec,
                                 Flags = CspProviderFlags.NoPrompt | ((keyProvInfo.dwFlags & CryptContextFlags.UseMachineKeyset) == CryptContextFlags.UseMachineKeyset ? CspProviderFlags.UseMachineKeyStore : 0)
                             };

                return true;
            }
            finally
            {
                // Free memory.
                if (ptr != IntPtr.Zero)
                {
                    SafeNativeMethods.LocalFree(ptr);
                }
            }
        }

        public static bool IsOnHardwareDevice(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            uint propertyLength = 0;
            try
            {
                // A true result only means the smartcard property exists. Its contents are not read.
                return SafeNativeMethods.CertGetCertificateContextProperty(certificate.Handle, CryptParameter.SmartcardInfo, IntPtr.Zero, ref propertyLength);
            }
            catch (DllNotFoundException)
            {
                // Without crypt32 there is no smartcard key store: the key is a software key.
                return false;
            }
        }

        /// <summary>
        /// Determines if a certificate has an exportable private key.
        /// </summary>
        /// <param name="certificate">The certificate to check.</param>
        /// <returns></returns>
        public static bool IsPrivateKeyExportable(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            if (!certificate.HasPrivateKey)
            {
                return false;
            }

            // If the certificate is on a hardware device, it can't be exported.
            // We can't query the key properties in this case.
            if (IsOnHardwareDevice(certificate))
            {
                return false;
            }

            X509CertificateKeyType keyType = certificate.GetKeyType();

            switch (keyType)
            {
                case X509CertificateKeyType.Rsa:
                    using (RSA rsa = certificate.GetRSAPrivateKey())
                    {
                        // Handle CAPI keys directly here because we can access them easily.
                        if (rsa is RSACryptoServiceProvider rsaCryptoServiceProvider)
                        {
                            return rsaCryptoServiceProvider.CspKeyContainerInfo.Exportable;
                        }

                        // For Next Generation keys, CAPI functions won't help, but the .Net API provides another way to request the export policy.
                        if (rsa is RSACng cngRsaKey)
                        {
                            // A CNG key counts as exportable when either AllowExport or
                            // AllowPlaintextExport is set.
                            return (cngRsaKey.Key.ExportPolicy & CngExportPolicies.AllowPlaintextExport) != 0 || (cngRsaKey.Key.ExportPolicy & CngExportPolicies.AllowExport) != 0;
                        }

                        // Without CAPI and CNG the key is a software key of the system's library.
                        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                        {
                            return CanExportPrivateParameters(() => rsa.ExportParameters(true));
                        }

                        // Next catch. Don't handle unknown keys.
                        throw CreateExceptionForUnsupportedKeyImplementation(rsa);
                    }
                case X509CertificateKeyType.Ecdsa:
                    using (ECDsa ecdsa = certificate.GetECDsaPrivateKey())
                    {
                        // Only ECDSA CNG keys are created by Mobile Signer.
                        if (ecdsa is ECDsaCng ecdsaCng)
                        {
                            return (ecdsaCng.Key.ExportPolicy & CngExportPolicies.AllowPlaintextExport) != 0 || (ecdsaCng.Key.ExportPolicy & CngExportPolicies.AllowExport) != 0;
                        }

                        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                        {
                            return CanExportPrivateParameters(() => ecdsa.ExportParameters(true));
                        }

                        // ECDSA keys that are not CNG throw NotSupportedException. Ed25519 and
                        // X25519 keys reach the default branch and throw as well.
                        throw CreateExceptionForUnsupportedKeyImplementation(ecdsa);
                    }

                default:
                    throw new NotSupportedException($"The certificate with a key of type {certificate.GetKeyType()} is not supported.");
            }
        }

        /// <summary>
        /// A software key is exportable when its private parameters can be read.
        /// </summary>
        private static bool CanExportPrivateParameters(Action export)
        {
            try
            {
                export();
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// The generic parameter lets both RSA and ECDsa keys report their concrete runtime type
        /// name.
        /// </summary>
        private static NotSupportedException CreateExceptionForUnsupportedKeyImplementation<T>(T key)
        {
            return new NotSupportedException("The key type " + key.GetType().FullName + " is not supported.");
        }

        /// <summary>
        /// Converts a certificate to a serialized key entry. Should be the only method to do so.
        /// </summary>
        public static SerializedKeyEntry ToSerializedCertificateEntry(this X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            // Only the public certificate is exported as DER, so the entry never contains a
            // private key.
            return new SerializedKeyEntry
                   {
                       Thumbprint = certificate.Thumbprint,
                       Key = certificate.Export(X509ContentType.Cert),
                       LoadResult = CertificateLoadResult.Success,
                       KeyType = KeyType.X509Certificate
                   };
        }

        /// <summary>
        /// Converts a certificate to a serialized key entry. Should be the only method to do so.
        /// </summary>
        public static SerializedKeyEntry ToSerializedCertificateEntry(this IX509CertificateInfo certificate)
        {
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            return new SerializedKeyEntry
                   {
                       Thumbprint = certificate.Thumbprint,
                       Key = certificate.SerializedCertificate.Value, // Use the unchecked version because we don't want the validation constraint here.
                       LoadResult = CertificateLoadResult.Success,
                       KeyType = KeyType.X509Certificate
                   };
        }

        public static string GetOrganization(this X509Certificate2 certificate)
        {
            return certificate.SubjectName.GetOrganization();
        }

        public static string GetSerialNumberFromSubject(this X509Certificate2 certificate)
        {
            return certificate.SubjectName.GetSerialNumber();
        }
    }
}
