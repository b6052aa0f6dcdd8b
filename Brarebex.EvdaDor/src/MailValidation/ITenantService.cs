namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The licensed features of a tenant, as the caller knows them.
    /// </summary>
    public interface ITenantService
    {
        bool IsProtectionAvailable(int tenantId);

        bool IsLargeFilesAvailable(int tenantId);

        bool IsSandboxAvailable(int tenantId);
    }
}
