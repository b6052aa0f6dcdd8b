/*
 * Abstract base for a corporate mail server setting, marked for JSON type information. Its domain
 * restrictions start as a new default instance rather than null.
 */
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MailRouting
{
    [JsonTypeInformation]
    public abstract class CorporateEmailServerConfiguration
    {
        public CorporateMailServerDomainRestrictions DomainRestrictions { get; set; } = new CorporateMailServerDomainRestrictions();
        
        public string Comment { get; set; }

        public int Id { get; set; }
    }
}
