/*
 * Converts content filter actions between the configuration-element classes and the runtime action
 * classes in both directions, for both the SMTP and web-portal variants, and maps SMTP action
 * types and SMTP elements to their web-portal forms. The base-typed Convert overloads switch on
 * the runtime type and call the type-specific overload. Adding a new subclass therefore needs a
 * case in both switches, or those calls throw ArgumentException. Further helpers test an action's
 * type and check whether any content disarm option is on. GetSeverity ranks an action with a
 * number, using a separate ladder of values for the SMTP and web-portal variants.
 */
using System;

namespace Brarebex.EvdaDor.MailValidation
{
    public static class ContentFilterActionExtension
    {
        /// <summary>
        /// Dispatches on the runtime type. Inside each case the pattern variable has the derived
        /// static type, so s.Convert() binds at compile time to the derived-type overload below
        /// rather than recursing into this one. A null element gives null, and any other subclass
        /// reaches the throw.
        /// </summary>
        public static ContentFilterAction Convert(this Configuration.ContentFilterActionConfigurationElement source)
        {
            switch (source)
            {
                case null:
                    return null;

                case Configuration.SmtpContentFilterActionConfigurationElement s:
                    return s.Convert();

                case Configuration.WebPortalContentFilterActionConfigurationElement wp:
                    return wp.Convert();
            }

            // Reached only for a non-null element of an unlisted subclass, so source.GetType()
            // can't throw a null reference here.
            throw new ArgumentException(
                $"Parameter is of type {source.GetType()}. Expected parameter types: {typeof(Configuration.SmtpContentFilterActionConfigurationElement)}, {typeof(Configuration.WebPortalContentFilterActionConfigurationElement)}.");
        }

        /// <summary>
        /// Copies the element field for field into a new runtime action. Two properties change name
        /// on the way: the element's AutoApprovalThreshold feeds AutoApproveThreshold, and its
        /// SendAdministrativeApproval feeds SendAdministrativeNotification. The reverse overload
        /// maps them back.
        /// </summary>
        public static SmtpContentFilterAction Convert(this Configuration.SmtpContentFilterActionConfigurationElement source)
        {
            if (source == null)
            {
                return null;
            }

            return new SmtpContentFilterAction
            {
                Name                             = source.Name,
                ActionType                       = source.ActionType,
                RemoveActiveContentFromPdf       = source.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf         = source.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf        = source.ConvertExcelDocumentToPdf,
                ConvertPowerPointDocumentToPdf   = source.ConvertPowerPointDocumentToPdf,
                OriginalDocumentRetention        = source.OriginalDocumentRetention,
                RequireAdministrativeApproval    = source.RequireAdministrativeApproval,
                AutoApproveThreshold             = source.AutoApprovalThreshold,
                SendAdministrativeNotification   = source.SendAdministrativeApproval,
                KeepAttachmentOnWebPortal        = source.KeepAttachmentOnWebPortal,
                AnalyzeInSandbox                 = source.AnalyzeInSandbox,
                SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction,
                UploadToSandbox                  = source.UploadToSandbox,
                AddInformationalPrefacePage      = source.AddInformationalPrefacePage,
                IsAttachmentPasswordRequired  = source.IsAttachmentPasswordRequired,
                ApprovalWorkflow       = source.ApprovalWorkflow
            };
        }

        /// <summary>
        /// Uses the same field mapping and the same two renames as the SMTP element overload,
        /// applied to the web-portal pair; null in gives null out.
        /// </summary>
        public static WebPortalContentFilterAction Convert(this Configuration.WebPortalContentFilterActionConfigurationElement source)
        {
            if (source == null)
            {
                return null;
            }

            return new WebPortalContentFilterAction
            {
                Name                             = source.Name,
                ActionType                       = source.ActionType,
                RemoveActiveContentFromPdf       = source.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf         = source.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf        = source.ConvertExcelDocumentToPdf,
                ConvertPowerPointDocumentToPdf   = source.ConvertPowerPointDocumentToPdf,
                OriginalDocumentRetention        = source.OriginalDocumentRetention,
                RequireAdministrativeApproval    = source.RequireAdministrativeApproval,
                AutoApproveThreshold             = source.AutoApprovalThreshold,
                SendAdministrativeNotification   = source.SendAdministrativeApproval,
                KeepAttachmentOnWebPortal        = source.KeepAttachmentOnWebPortal,
                AnalyzeInSandbox                 = source.AnalyzeInSandbox,
                SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction,
                UploadToSandbox                  = source.UploadToSandbox,
                AddInformationalPrefacePage      = source.AddInformationalPrefacePage,
                ApprovalWorkflow       = source.ApprovalWorkflow
            };
        }

        /// <summary>
        /// Reverses the element dispatcher. It switches on the runtime action type and calls the
        /// matching typed overload, returning null for null input and throwing ArgumentException
        /// for any other ContentFilterAction subclass.
        /// </summary>
        public static Configuration.ContentFilterActionConfigurationElement Convert(this ContentFilterAction source)
        {
            switch (source)
            {
                case null:
                    return null;

                case SmtpContentFilterAction s:
                    return s.Convert();

                case WebPortalContentFilterAction wp:
                    return wp.Convert();
            }

            throw new ArgumentException(
                $"Parameter is of type {source.GetType()}. Expected parameter types: {typeof(Configuration.SmtpContentFilterActionConfigurationElement)}, {typeof(Configuration.WebPortalContentFilterActionConfigurationElement)}.");
        }

        /// <summary>
        /// Builds a fresh SMTP configuration element from the runtime action and reverses the
        /// renames: AutoApproveThreshold goes back to AutoApprovalThreshold, and
        /// SendAdministrativeNotification goes back to SendAdministrativeApproval. A round trip
        /// through both Convert overloads therefore keeps these values.
        /// </summary>
        public static Configuration.SmtpContentFilterActionConfigurationElement Convert(this SmtpContentFilterAction source)
        {
            if (source == null)
            {
                return null;
            }

            return new Configuration.SmtpContentFilterActionConfigurationElement
            {
                Name                             = source.Name,
                ActionType                       = source.ActionType,
                RemoveActiveContentFromPdf       = source.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf         = source.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf        = source.ConvertExcelDocumentToPdf,
                ConvertPowerPointDocumentToPdf   = source.ConvertPowerPointDocumentToPdf,
                OriginalDocumentRetention        = source.OriginalDocumentRetention,
                RequireAdministrativeApproval    = source.RequireAdministrativeApproval,
                AutoApprovalThreshold            = source.AutoApproveThreshold,
                SendAdministrativeApproval       = source.SendAdministrativeNotification,
                KeepAttachmentOnWebPortal        = source.KeepAttachmentOnWebPortal,
                AnalyzeInSandbox                 = source.AnalyzeInSandbox,
                SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction,
                UploadToSandbox                  = source.UploadToSandbox,
                AddInformationalPrefacePage      = source.AddInformationalPrefacePage,
                IsAttachmentPasswordRequired  = source.IsAttachmentPasswordRequired,
                ApprovalWorkflow       = source.ApprovalWorkflow
            };
        }

        /// <summary>
        /// Web-portal counterpart of the overload above, with the same renames reversed.
        /// </summary>
        public static Configuration.WebPortalContentFilterActionConfigurationElement Convert(this WebPortalContentFilterAction source)
        {
            if (source == null)
            {
                return null;
            }


            return new Configuration.WebPortalContentFilterActionConfigurationElement
            {
                    Name                             = source.Name,
                    ActionType                       = source.ActionType,
                    RemoveActiveContentFromPdf       = source.RemoveActiveContentFromPdf,
                    ConvertWordDocumentToPdf         = source.ConvertWordDocumentToPdf,
                    ConvertExcelDocumentToPdf        = source.ConvertExcelDocumentToPdf,
                    ConvertPowerPointDocumentToPdf   = source.ConvertPowerPointDocumentToPdf,
                    OriginalDocumentRetention        = source.OriginalDocumentRetention,
                    RequireAdministrativeApproval    = source.RequireAdministrativeApproval,
                    AutoApprovalThreshold            = source.AutoApproveThreshold,
                    SendAdministrativeApproval       = source.SendAdministrativeNotification,
                    KeepAttachmentOnWebPortal        = source.KeepAttachmentOnWebPortal,
                    AnalyzeInSandbox                 = source.AnalyzeInSandbox,
                    SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction,
                    UploadToSandbox                  = source.UploadToSandbox,
                    AddInformationalPrefacePage      = source.AddInformationalPrefacePage,
                    ApprovalWorkflow       = source.ApprovalWorkflow
            };
        }

        /// <summary>
        /// Maps an SMTP action type onto the web-portal enum, which this code handles as having
        /// only None and Remove. Converting Block to the web-portal enum and back with the overload
        /// below yields Remove, not Block. Any value outside the three handled cases, such as an
        /// integer cast to the enum, throws ArgumentOutOfRangeException.
        /// </summary>
        public static ServiceConfiguration.WebPortalContentFilterActionType Convert(this ServiceConfiguration.SmtpContentFilterActionType source)
        {
            switch (source)
            {
                case ServiceConfiguration.SmtpContentFilterActionType.None:
                    return ServiceConfiguration.WebPortalContentFilterActionType.None;

                case ServiceConfiguration.SmtpContentFilterActionType.Remove:
                    return ServiceConfiguration.WebPortalContentFilterActionType.Remove;

                // There is no WebPortalContentFilterActionType equivalent for SmtpContentFilterActionType.Block.
                // Convert to WebPortalContentFilterActionType.Remove.
                case ServiceConfiguration.SmtpContentFilterActionType.Block:
                    return ServiceConfiguration.WebPortalContentFilterActionType.Remove;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Inverse mapping: both handled web-portal values have direct SMTP equivalents, and
        /// anything else throws ArgumentOutOfRangeException.
        /// </summary>
        public static ServiceConfiguration.SmtpContentFilterActionType Convert(this ServiceConfiguration.WebPortalContentFilterActionType source)
        {
            switch (source)
            {
                case ServiceConfiguration.WebPortalContentFilterActionType.None:
                    return ServiceConfiguration.SmtpContentFilterActionType.None;

                case ServiceConfiguration.WebPortalContentFilterActionType.Remove:
                    return ServiceConfiguration.SmtpContentFilterActionType.Remove;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Builds a web-portal element straight from an SMTP element, without passing through the
        /// runtime classes. The action type goes through the enum Convert above, so Block becomes
        /// Remove. The other values copy under matching property names with no renaming, since both
        /// sides are configuration elements.
        /// </summary>
        public static Configuration.WebPortalContentFilterActionConfigurationElement ConvertToWebPortalAction(this Configuration.SmtpContentFilterActionConfigurationElement source)
        {
            if (source == null)
            {
                return null;
            }

            return new Configuration.WebPortalContentFilterActionConfigurationElement
            {
                Name                             = source.Name,
                ActionType                       = source.ActionType.Convert(),
                RemoveActiveContentFromPdf       = source.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf         = source.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf        = source.ConvertExcelDocumentToPdf,
                ConvertPowerPointDocumentToPdf   = source.ConvertPowerPointDocumentToPdf,
                OriginalDocumentRetention        = source.OriginalDocumentRetention,
                RequireAdministrativeApproval    = source.RequireAdministrativeApproval,
                AutoApprovalThreshold            = source.AutoApprovalThreshold,
                SendAdministrativeApproval       = source.SendAdministrativeApproval,
                KeepAttachmentOnWebPortal        = source.KeepAttachmentOnWebPortal,
                AnalyzeInSandbox                 = source.AnalyzeInSandbox,
                SandboxMaliciousAttachmentAction = source.SandboxMaliciousAttachmentAction,
                AddInformationalPrefacePage      = source.AddInformationalPrefacePage,
                ApprovalWorkflow       = source.ApprovalWorkflow
            };
        }

        /// <summary>
        /// Works for either variant because each IsActionType overload first casts to its own
        /// subclass and returns false when the cast gives null. A null action, or one of another
        /// subclass, therefore returns false rather than throwing.
        /// </summary>
        public static bool IsRemovingAction(this ContentFilterAction source)
        {
            return (source.IsActionType(ServiceConfiguration.SmtpContentFilterActionType.Remove) ||
                source.IsActionType(ServiceConfiguration.WebPortalContentFilterActionType.Remove));
        }

        /// <summary>
        /// Same pattern as IsRemovingAction, for the None type of either variant. An SMTP Block
        /// action counts as neither removing nor allowing.
        /// </summary>
        public static bool IsAllowingAction(this ContentFilterAction source)
        {
            return (source.IsActionType(ServiceConfiguration.SmtpContentFilterActionType.None) ||
                source.IsActionType(ServiceConfiguration.WebPortalContentFilterActionType.None));
        }

        /// <summary>
        /// The as-cast yields null when source is a web-portal action or null, and the typed
        /// overload then returns false.
        /// </summary>
        public static bool IsActionType(
            this ContentFilterAction                               source,
            ServiceConfiguration.SmtpContentFilterActionType       actionType)
        {
            return IsActionType(source as SmtpContentFilterAction, actionType);
        }

        /// <summary>
        /// Web-portal twin of the overload above: an SMTP or null action gives false.
        /// </summary>
        public static bool IsActionType(
            this ContentFilterAction                                  source,
            ServiceConfiguration.WebPortalContentFilterActionType     actionType)
        {
            return IsActionType(source as WebPortalContentFilterAction, actionType);
        }

        public static bool IsActionType(
            this SmtpContentFilterAction                           source,
            ServiceConfiguration.SmtpContentFilterActionType   actionType)
        {
            return source != null && source.ActionType == actionType;
        }

        public static bool IsActionType(
            this WebPortalContentFilterAction                         source,
            ServiceConfiguration.WebPortalContentFilterActionType actionType)
        {
            return source != null && source.ActionType == actionType;
        }

        /// <summary>
        /// Routes to the private variant-specific ranking. A null action matches no case and throws
        /// ArgumentException; the null-conditional GetType makes the type part of its message
        /// empty.
        /// </summary>
        public static int GetSeverity(this ContentFilterAction action)
        {
            switch (action)
            {
                case SmtpContentFilterAction smtpAction:
                    return GetSeverity(smtpAction);

                case WebPortalContentFilterAction webPortalAction:
                    return GetSeverity(webPortalAction);
            }

            throw new ArgumentException($"The type {action?.GetType()} of the parameter is not supported. Expected parameter types: {typeof(SmtpContentFilterAction)}, {typeof(WebPortalContentFilterAction)}.");
        }
        
        /// <summary>
        /// Ranks a web-portal action. Remove gives 300. None gives 200 when approval is required or
        /// an auto-approve threshold is set; otherwise it gives 100 when any content disarm option
        /// is on and 50 when none is. Example: None with ConvertWordDocumentToPdf on and no
        /// approval settings returns 100. Any other enum value throws NotSupportedException.
        /// </summary>
        private static int GetSeverity(WebPortalContentFilterAction webPortalAction)
        {
            switch (webPortalAction.ActionType)
            {
                case ServiceConfiguration.WebPortalContentFilterActionType.None:
                {
                    // The approval check comes first, so an action with both approval and disarm
                    // settings ranks 200, not 100.
                    if (webPortalAction.RequireAdministrativeApproval ||
                        webPortalAction.AutoApproveThreshold != null)
                    {
                        return 200;
                    }

                    if (webPortalAction.IsContentDisarmEnabled() == false)
                    {
                        return 50;
                    }

                    return 100;
                }

                case ServiceConfiguration.WebPortalContentFilterActionType.Remove:
                    return 300;

                default:
                    throw new NotSupportedException($"The action {webPortalAction.ActionType} is not supported.");
            }
        }

        /// <summary>
        /// Ranks an SMTP action. For None, a ladder is checked top to bottom and the first match
        /// wins: web-portal retention (200 with approval or threshold, else 100), sandbox with
        /// permanent rejection (70 with upload, 60 without), content disarm (50), sandbox with
        /// attachment removal (40 or 30), else 0. Remove gives 300 and Block gives 400. Example:
        /// KeepAttachmentOnWebPortal set, no approval, and sandbox rejection with upload on returns
        /// 100, because the retention branch returns before the sandbox checks run.
        /// </summary>
        private static int GetSeverity(SmtpContentFilterAction smtpAction)
        {
            switch (smtpAction.ActionType)
            {
                case ServiceConfiguration.SmtpContentFilterActionType.None:
                {
                    if (smtpAction.KeepAttachmentOnWebPortal)
                    {
                        if (smtpAction.RequireAdministrativeApproval ||
                            smtpAction.AutoApproveThreshold != null)
                        {
                            return 200;
                        }

                        return 100;
                    }

                    // Sandbox settings with any other malicious-attachment action fall through to
                    // the disarm check.
                    if (smtpAction.AnalyzeInSandbox == true && smtpAction.SandboxMaliciousAttachmentAction == ServiceConfiguration.SandboxMaliciousAttachmentAction.RejectMailPermanently)
                    {
                        if (smtpAction.UploadToSandbox)
                        {
                            return 70;
                        }
                        else
                        {
                            return 60;
                        }
                    }

                    // Disarm outranks sandbox removal but not sandbox rejection. With both on and
                    // RejectMailPermanently chosen, the result is 60 or 70, never 50.
                    if (smtpAction.IsContentDisarmEnabled())
                    {
                        return 50;
                    }

                    // Reached only when no disarm option is on. With RemoveAttachment the result
                    // is 40 when uploading to the sandbox, else 30.
                    if (smtpAction.AnalyzeInSandbox == true && smtpAction.SandboxMaliciousAttachmentAction == ServiceConfiguration.SandboxMaliciousAttachmentAction.RemoveAttachment)
                    {
                        if (smtpAction.UploadToSandbox)
                        {
                            return 40;
                        }
                        else
                        {
                            return 30;
                        }
                    }

                    // Returned when there is no web-portal retention, no qualifying sandbox
                    // setting and no disarm option; this is the lowest rank.
                    return 0;
                }

                case ServiceConfiguration.SmtpContentFilterActionType.Remove:
                    return 300;

                case ServiceConfiguration.SmtpContentFilterActionType.Block:
                    return 400;

                default:
                    throw new NotSupportedException($"The action {smtpAction.ActionType} is not supported.");
            }
        }

        /// <summary>
        /// True when at least one of the four disarm flags is set. Unlike the IsActionType helpers,
        /// a null action throws ArgumentNullException instead of giving false.
        /// </summary>
        public static bool IsContentDisarmEnabled(this ContentFilterAction source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.RemoveActiveContentFromPdf ||
                   source.ConvertExcelDocumentToPdf ||
                   source.ConvertWordDocumentToPdf ||
                   source.ConvertPowerPointDocumentToPdf;
        }
    }
}
