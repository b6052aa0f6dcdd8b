/*
 * Identity update for a whole domain; DomainName simply returns Domain, and Dkim adds DKIM
 * settings.
 */
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    public sealed class DomainUpdateInfo : IdentityUpdateInfo
    {
        public string Domain { get; set; }

        public override string DomainName => Domain;

        public DkimConfiguration Dkim { get; set; }
    }
}
