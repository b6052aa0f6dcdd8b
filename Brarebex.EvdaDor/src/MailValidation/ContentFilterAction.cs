/*
 * Holds the settings of one content filter action, covering PDF conversion, retention of the
 * original, administrative approval, sandbox analysis and web portal handling, as a mutable
 * abstract base for the SMTP and web portal variants named in its KnownType attributes. The copy
 * constructor duplicates every property, and Equals, GetHashCode and the == and != operators all
 * use the same fifteen properties, so two distinct instances with matching values count as equal.
 * ApplyLicenseRestrictions switches off features the tenant lacks by changing the instance in
 * place. Derived types must supply ToString and may extend the virtual members.
 */
using System;
using System.Runtime.Serialization;
using Brarebex.EvdaDor.ServiceConfiguration;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    [Serializable]
    [KnownType(typeof(SmtpContentFilterAction))]
    [KnownType(typeof(WebPortalContentFilterAction))]
    public abstract class ContentFilterAction : IEquatable<ContentFilterAction>
    {
        public string Name { get; set; }
        public bool RemoveActiveContentFromPdf { get; set; }
        public bool ConvertWordDocumentToPdf { get; set; }
        public bool ConvertExcelDocumentToPdf { get; set; }
        public bool ConvertPowerPointDocumentToPdf { get; set; }
        public DocumentRetentionType OriginalDocumentRetention { get; set; }
        public ApprovalWorkflowMode ApprovalWorkflow { get; set; }
        public bool RequireAdministrativeApproval { get; set; }
        public bool SendAdministrativeNotification { get; set; }
        public TimeSpan? AutoApproveThreshold { get; set; }
        public bool KeepAttachmentOnWebPortal { get; set; }
        public bool AnalyzeInSandbox { get; set; }
        public bool UploadToSandbox { get; set; }
        public SandboxMaliciousAttachmentAction SandboxMaliciousAttachmentAction { get; set; }
        public bool AddInformationalPrefacePage { get; set; }


        protected ContentFilterAction()
        {
        }

        /// <summary>
        /// Copies all fifteen properties one by one. A property added to the class must also be
        /// added here and to Equals and GetHashCode, or copies and comparisons will disagree.
        /// </summary>
        protected ContentFilterAction(ContentFilterAction source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            Name = source.Name;
            RemoveActiveContentFromPdf = source.RemoveActiveContentFromPdf;
            ConvertWordDocumentToPdf = source.ConvertWordDocumentToPdf;
            ConvertExcelDocumentToPdf = source.ConvertExcelDocumentToPdf;
            ConvertPowerPointDocumentToPdf = source.ConvertPowerPointDocumentToPdf;
            OriginalDocumentRetention = source.OriginalDocumentRetention;
            RequireAdministrativeApproval = source.RequireAdministrativeApproval;
            SendAdministrativeNotification = source.SendAdministrativeNotification;
            AutoApproveThreshold = source.AutoApproveThreshold;
            KeepAttachmentOnWebPortal = source.KeepAttachmentOnWebPortal;
            AnalyzeInSandbox = source.AnalyzeInSandbox;
            SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction;
            UploadToSandbox = source.UploadToSandbox;
            AddInformationalPrefacePage = source.AddInformationalPrefacePage;
            ApprovalWorkflow = source.ApprovalWorkflow;
        }

        /// <summary>
        /// Requires the exact same runtime type before comparing values, so through this overload
        /// an SMTP action and a web portal action with identical settings are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ContentFilterAction) obj);
        }

        /// <summary>
        /// Folds all fifteen properties together by multiplying the running value by 397 and
        /// XOR-ing in the next one; unchecked lets the multiplication wrap instead of throwing.
        /// Example: a null Name gives 0, RemoveActiveContentFromPdf true then gives 0*397 ^ 1 = 1,
        /// and ConvertWordDocumentToPdf false then gives 1*397 ^ 0 = 397. The properties are
        /// settable, so the hash changes when they do, and an instance must not be modified while
        /// it is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Name != null ? Name.GetHashCode() : 0;
                hashCode = (hashCode*397) ^ RemoveActiveContentFromPdf.GetHashCode();
                hashCode = (hashCode*397) ^ ConvertWordDocumentToPdf.GetHashCode();
                hashCode = (hashCode*397) ^ ConvertExcelDocumentToPdf.GetHashCode();
                hashCode = (hashCode*397) ^ ConvertPowerPointDocumentToPdf.GetHashCode();
                hashCode = (hashCode*397) ^ (int) OriginalDocumentRetention;
                hashCode = (hashCode*397) ^ RequireAdministrativeApproval.GetHashCode();
                hashCode = (hashCode*397) ^ SendAdministrativeNotification.GetHashCode();
                hashCode = (hashCode*397) ^ AutoApproveThreshold.GetHashCode();
                hashCode = (hashCode*397) ^ KeepAttachmentOnWebPortal.GetHashCode();
                hashCode = (hashCode*397) ^ AnalyzeInSandbox.GetHashCode();
                // ReSharper disable once NonReadonlyMemberInGetHashCode
                hashCode = (hashCode*397) ^ (int) SandboxMaliciousAttachmentAction;
                hashCode = (hashCode*397) ^ UploadToSandbox.GetHashCode();
                hashCode = (hashCode*397) ^ AddInformationalPrefacePage.GetHashCode();
                hashCode = (hashCode*397) ^ ApprovalWorkflow.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Calls the static object.Equals, which returns true for two nulls and false when only one
        /// side is null. Otherwise it calls the virtual Equals(object) on left.
        /// </summary>
        public static bool operator ==(ContentFilterAction left, ContentFilterAction right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ContentFilterAction left, ContentFilterAction right)
        {
            return !Equals(left, right);
        }

        public abstract override string ToString();
        /// <summary>
        /// Changes this instance in place based on three tenant checks. The four PDF options are
        /// cleared whenever protection is unavailable. Approval, notification and auto-approve are
        /// cleared only when both protection and large files are unavailable, and in that case a
        /// retention of UploadToWebPortal falls back to Discard. The sandbox check is independent.
        /// Example: with protection missing and large files and sandbox licensed, only the four PDF
        /// flags are cleared.
        /// </summary>
        public virtual void ApplyLicenseRestrictions(int tenantId, ITenantService tenantService)
        {
            if (tenantService == null)
            {
                throw new ArgumentNullException(nameof(tenantService));
            }

            if (!tenantService.IsProtectionAvailable(tenantId))
            {
                RemoveActiveContentFromPdf = false;
                ConvertWordDocumentToPdf = false;
                ConvertExcelDocumentToPdf = false;
                ConvertPowerPointDocumentToPdf = false;

                if (!tenantService.IsLargeFilesAvailable(tenantId))
                {
                    RequireAdministrativeApproval = false;
                    SendAdministrativeNotification = false;
                    AutoApproveThreshold = null;

                    if (OriginalDocumentRetention == DocumentRetentionType.UploadToWebPortal)
                    {
                        OriginalDocumentRetention = DocumentRetentionType.Discard;
                    }
                }
            }

            if (!tenantService.IsSandboxAvailable(tenantId))
            {
                AnalyzeInSandbox = false;
                SandboxMaliciousAttachmentAction = SandboxMaliciousAttachmentAction.None;
            }
        }

        /// <summary>
        /// Compares values only, without checking runtime types, and derived types can override it
        /// to add their own properties. AutoApproveThreshold is compared with Nullable Equals, so
        /// two null thresholds match.
        /// </summary>
        public virtual bool Equals(ContentFilterAction other)
        {
            if (other is null)
            {
                return false;
            }

            return Name == other.Name && RemoveActiveContentFromPdf == other.RemoveActiveContentFromPdf && ConvertExcelDocumentToPdf == other.ConvertExcelDocumentToPdf
                    && ConvertWordDocumentToPdf == other.ConvertWordDocumentToPdf
                    && ConvertPowerPointDocumentToPdf == other.ConvertPowerPointDocumentToPdf && OriginalDocumentRetention == other.OriginalDocumentRetention
                    && RequireAdministrativeApproval == other.RequireAdministrativeApproval
                    && SendAdministrativeNotification == other.SendAdministrativeNotification && AutoApproveThreshold.Equals(other.AutoApproveThreshold)
                    && KeepAttachmentOnWebPortal == other.KeepAttachmentOnWebPortal && AnalyzeInSandbox == other.AnalyzeInSandbox
                    && SandboxMaliciousAttachmentAction == other.SandboxMaliciousAttachmentAction && UploadToSandbox == other.UploadToSandbox
                    && AddInformationalPrefacePage == other.AddInformationalPrefacePage && ApprovalWorkflow == other.ApprovalWorkflow;
        }
    }
}
