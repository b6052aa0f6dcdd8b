using System.Security.Principal;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Records the web service operations that a caller performed.
    /// </summary>
    public interface IAuditLog
    {
        /// <summary>
        /// Records that <paramref name="identity"/> performed the operation <paramref name="actionName"/> successfully.
        /// </summary>
        void LogSuccess(int tenantId, AuditActionType actionType, string actionName, IIdentity identity);
    }
}
