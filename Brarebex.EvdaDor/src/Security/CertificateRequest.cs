/*
 * Settings for a certificate request: subject, domains, key size and whether the private key is
 * exportable. Domains starts as an empty list, which callers fill but cannot replace.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    public class CertificateRequest
    {
        public bool IsPrivateKeyExportable { get; set; }

        [CanBeNull]
        public string Subject { get; set; }

        [NotNull]
        public ICollection<string> Domains { get; private set; }

        public int KeySize { get; set; }

        public CertificateRequest()
        {
            Domains = new List<string>();
        }
    }
}
