/*
 * Pairs a corporate mail server configuration with its tenant id. Both values are set only by the
 * constructor and are not checked, so the configuration may be null.
 */
namespace Brarebex.EvdaDor.MailRouting
{
    public class CorporateEmailServerConfigurationWithTenant
    {
        public int TenantId { get; }

        public CorporateEmailServerConfiguration Configuration { get; }

        public CorporateEmailServerConfigurationWithTenant(int tenantId, CorporateEmailServerConfiguration configuration)
        {
            TenantId = tenantId;
            Configuration = configuration;
        }
    }
}
