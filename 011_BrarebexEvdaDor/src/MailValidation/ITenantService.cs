namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Tells which licensed features a tenant may use; handed in by the caller.
    /// </summary>
    public interface ITenantService
    {
        bool IsProtectionAvailable(int tenantId);

        bool IsLargeFilesAvailable(int tenantId);

        bool IsSandboxAvailable(int tenantId);
    }
}
