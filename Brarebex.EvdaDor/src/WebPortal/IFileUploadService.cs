/*
 * Uploads a stream as a named file for a tenant and sender and asynchronously returns its Uri.
 * Flags and options control quarantine, notifications, content filtering, passwords and approval.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.Net;
using Brarebex.EvdaDor.ServiceConfiguration;

namespace Brarebex.EvdaDor.WebPortal
{
    public interface IFileUploadService
    {
        /// <summary>
        /// progressNotification receives two long values. affectedDomain comes last, after the
        /// cancellation token.
        /// </summary>
        Task<Uri> UploadFileAsync(Stream input,
                                  string fileName,
                                  int tenantId,
                                  EmailAddress sender,
                                  bool quarantineFile,
                                  bool sendAdministrativeNotification,
                                  TimeSpan? autoApprovalThreshold,
                                  bool disableContentFiltering,
                                  bool isAttachmentPasswordRequired,
                                  ApprovalWorkflowMode? approvalWorkflow,
                                  Action<long, long> progressNotification,
                                  CancellationToken cancellationToken,
                                  string affectedDomain);
    }
}
