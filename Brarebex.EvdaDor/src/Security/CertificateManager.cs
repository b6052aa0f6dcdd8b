/*
 * Wraps one X509Store, which the constructor opens and Dispose closes. It offers lookup by subject
 * distinguished name or by thumbprint, enumeration of the store's certificates, and adding a
 * certificate. Every member reads the store field without a check. Dispose sets that field to
 * null, so the other members must be called before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

using JetBrains.Annotations;

using Brarebex.Collections.Generic;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// View of one local certificate store; dispose it to close the store.
    /// </summary>
    public sealed class CertificateManager : IEnumerable<X509Certificate2>, IDisposable
    {
        private X509Store _Store;

        /// <summary>
        /// The store is opened with the highest access allowed, so that Add works where the store may be written.
        /// </summary>
        public CertificateManager([NotNull] StoreName storeName, StoreLocation storeLocation)
        {
            _Store = new X509Store(storeName, storeLocation);
            _Store.Open(OpenFlags.MaxAllowed);
        }

        [CanBeNull]
        public X509Certificate2 GetBySubjectDistinguishedName(
            [NotNull] string subjectName)
        {
            // Null and empty both throw ArgumentNullException. With validOnly false, Find matches
            // certificates whatever their validity. The first match is returned, or null when
            // there is none.
            if (string.IsNullOrEmpty(subjectName))
                throw new ArgumentNullException(nameof(subjectName));

            return _Store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, subjectName, false).Cast<X509Certificate2>()
                .FirstOrDefault();
        }

        [CanBeNull]
        public X509Certificate2 this[[NotNull] string thumbprintOrSubjectDistinguishedName]
        {
            get
            {
                if (string.IsNullOrEmpty(thumbprintOrSubjectDistinguishedName))
                    throw new ArgumentNullException("certificateThumbprint");

                // Only a thumbprint search is made, whatever the parameter name says. A miss
                // throws CertificateNotFoundException instead of returning null, unlike
                // GetBySubjectDistinguishedName.
                X509Certificate2 found = _Store.Certificates.Find(X509FindType.FindByThumbprint, thumbprintOrSubjectDistinguishedName, false).Cast<X509Certificate2>()
                    .FirstOrDefault();

                if (found == null)
                {
                    throw new CertificateNotFoundException(X509FindType.FindByThumbprint, thumbprintOrSubjectDistinguishedName, _Store.Name, _Store.Location);
                }

                return found;
            }
        }

        public void Dispose()
        {
            // Interlocked.Exchange takes the store and clears the field in one atomic step. A
            // second or concurrent Dispose therefore gets null and closes nothing.
            Interlocked.Exchange(ref _Store, null)?.Close();
        }

        public IEnumerator<X509Certificate2> GetEnumerator()
        {
            // Enumerates the collection that the Certificates property returns at the moment of
            // the call.
            return _Store.Certificates.Cast<X509Certificate2>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(X509Certificate2 certificate)
        {
            if (certificate == null) throw new ArgumentNullException(nameof(certificate));
            // Writes into the opened store, which only works if the MaxAllowed open was granted
            // write access.
            _Store.Add(certificate);
        }
    }
}
