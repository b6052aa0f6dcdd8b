using System;
using System.IO;

using Brarebex.Net;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Single entry early export keystore sample
    /// </summary>
    public sealed class ExportedCertificateEntry
    {
        public byte[] Certificate { get; set; }

        public EmailAddress[] Addresses { get; set; }

        public string Thumbprint { get; set; }

        public CertificateContainerType CertificateContainerType { get; set; }

        /// <summary>
        /// Saves the certificate to the disk.
        /// </summary>
        /// <param name="filename"></param>
        public void SaveToFile(string filename)
        {
            // Any existing file at filename is overwritten. If Certificate has not been set, the
            // write fails instead of producing an empty file.
            File.WriteAllBytes(filename, Certificate);
        }
    }
}
