/*
 * Converts between the single CertificateStoreLocation value and the combinable
 * CertificateStoreLocations value, in both directions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    public static class CertificateLocationExtension
    {
        public static CertificateStoreLocations ToCertificateStoreLocations(this CertificateStoreLocation id)
        {
            switch (id)
            {
                case CertificateStoreLocation.Windows:
                    return CertificateStoreLocations.Windows;
                case CertificateStoreLocation.Service:
                    return CertificateStoreLocations.Service;
                // Any value without a case here throws. This includes
                // CertificateStoreLocation.None, which CertificateReplicationArtifact.Remove puts
                // on its artifacts.
                default:
                    throw new NotSupportedException($"The id {id} is not supported.");
            }
        }

        /// <summary>
        /// Yields Service before Windows whatever order the flags were combined in. A value holding
        /// both flags yields two items, and a value holding neither yields nothing.
        /// </summary>
        public static IEnumerable<CertificateStoreLocation> ToCertificateStoreLocationList(
            this CertificateStoreLocations location)
        {
            if (location.HasFlag(CertificateStoreLocations.Service)) yield return CertificateStoreLocation.Service;
            if (location.HasFlag(CertificateStoreLocations.Windows)) yield return CertificateStoreLocation.Windows;
        }
    }
}
