/*
 * Tests content-filter actions and mail validation results. It covers conversion between
 * configuration elements and actions in both directions, the severity ranking of actions, and
 * removal of features a tenant is not licensed for. It also covers how spam or virus results are
 * built and how level-of-trust entries merge scores while keeping explicit trust. NothingLicensed
 * reports every licensed feature as unavailable, so ApplyLicenseRestrictions is expected to strip
 * all of them.
 */
using System;
using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.MailValidation.Extensibility;
using Brarebex.EvdaDor.ServiceConfiguration;
using InfiniTec.Diagnostics;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorMailValidationTests
    {
        /// <summary>
        /// Licence fake that returns false for each feature query regardless of tenant.
        /// </summary>
        private sealed class NothingLicensed : ITenantService
        {
            public bool IsProtectionAvailable(int tenantId) => false;
            public bool IsLargeFilesAvailable(int tenantId) => false;
            public bool IsSandboxAvailable(int tenantId) => false;
        }

        [Fact]
        public void ContentFilterActionsConvertRankAndFollowTheLicence()
        {
            // The element enables every optional feature, so conversion and licence stripping both
            // have something to act on.
            var element = new SmtpContentFilterActionConfigurationElement
            {
                Name = "Disarm", ActionType = SmtpContentFilterActionType.None, ConvertWordDocumentToPdf = true, RequireAdministrativeApproval = true,
                AutoApprovalThreshold = TimeSpan.FromHours(2), SendAdministrativeApproval = true, KeepAttachmentOnWebPortal = true, AnalyzeInSandbox = true,
                SandboxMaliciousAttachmentAction = SandboxMaliciousAttachmentAction.RejectMailPermanently, OriginalDocumentRetention = DocumentRetentionType.UploadToWebPortal,
                IsAttachmentPasswordRequired = true
            };
            // The cast to the base element type calls the base Convert, which is expected to
            // produce an SMTP action; AutoApprovalThreshold arrives as AutoApproveThreshold and
            // SendAdministrativeApproval as SendAdministrativeNotification.
            var action = (SmtpContentFilterAction)((ContentFilterActionConfigurationElement)element).Convert();
            Assert.Equal((TimeSpan?)TimeSpan.FromHours(2), action.AutoApproveThreshold);
            Assert.True(action.SendAdministrativeNotification && action.IsAttachmentPasswordRequired);
            var back = (SmtpContentFilterActionConfigurationElement)((ContentFilterAction)action).Convert();
            // Action to element to action must give an equal action, so conversion loses no value
            // in either direction.
            Assert.Equal(action, ((ContentFilterActionConfigurationElement)back).Convert());
            var portal = new WebPortalContentFilterAction { Name = "Portal", ActionType = WebPortalContentFilterActionType.Remove };
            // Web portal actions convert through an element and back to an equal action as well.
            Assert.Equal(portal, ((ContentFilterAction)portal).Convert().Convert());

            // Expected ranking: the feature-laden action with ActionType None is 200, portal
            // Remove 300, SMTP Block 400, a sandbox-only permanent reject 60, and None 0.
            Assert.Equal(200, action.GetSeverity());
            Assert.Equal(300, portal.GetSeverity());
            Assert.Equal(400, new SmtpContentFilterAction { ActionType = SmtpContentFilterActionType.Block }.GetSeverity());
            Assert.Equal(60, new SmtpContentFilterAction { AnalyzeInSandbox = true, SandboxMaliciousAttachmentAction = SandboxMaliciousAttachmentAction.RejectMailPermanently }.GetSeverity());
            Assert.Equal(0, SmtpContentFilterAction.None.GetSeverity());

            // Tenant 1 is licensed for nothing, so each licensed feature is switched off on the
            // action itself.
            action.ApplyLicenseRestrictions(1, new NothingLicensed());
            Assert.False(action.ConvertWordDocumentToPdf || action.RequireAdministrativeApproval || action.SendAdministrativeNotification || action.KeepAttachmentOnWebPortal || action.AnalyzeInSandbox);
            // The dependent settings reset as well: no auto-approval threshold, retention Discard
            // and no sandbox action, which brings the severity down to 0, the same as
            // SmtpContentFilterAction.None.
            Assert.Equal((null, DocumentRetentionType.Discard, SandboxMaliciousAttachmentAction.None), (action.AutoApproveThreshold, action.OriginalDocumentRetention, action.SandboxMaliciousAttachmentAction));
            Assert.Equal(0, action.GetSeverity());
            // The tenant service is required, even when nothing would change.
            Assert.Throws<ArgumentNullException>(() => action.ApplyLicenseRestrictions(1, null));
        }

        [Fact]
        public void ValidationOutcomesKeepActionReasonAndExplicitTrust()
        {
            // The bool picks permanent or temporary rejection; the message comes from the factory,
            // which must not be null.
            var spam = ActionValidationResult.CreateForSpamOrVirus(true, () => "Spam detected");
            Assert.Equal((MailAction.RejectPermanently, RejectReason.SpamOrVirus, "Spam detected"), (spam.Action, spam.RejectReason, spam.Message));
            Assert.Equal(MailAction.RejectTemporatily, ActionValidationResult.CreateForSpamOrVirus(false, () => "later").Action);
            Assert.Throws<ArgumentNullException>(() => ActionValidationResult.CreateForSpamOrVirus(true, null));

            // The entry is marked trusted explicitly before scores are merged into it.
            var entry = new ValidationResult().LevelOfTrustValidationResult;
            entry.MarkAsTrusted();
            var scored = new LevelOfTrustValidationEntry { DomainBonus = 3, Scl = 7, IsSenderAuthenticated = true, MailIsTrusted = false };
            // Update takes the domain bonus, SCL and authentication from the scored entry but
            // keeps the explicit trust, although the scored entry says not trusted.
            entry.Update(scored, new Trace());
            Assert.True(entry.MailIsTrusted && entry.HasLevelOfTrustValidationBeenPerformed && entry.IsSenderAuthenticated);
            Assert.Equal((3f, 7f), (entry.DomainBonus, entry.Scl));

            // Trust set only through the property is not explicit, so the incoming false replaces
            // it.
            var untrusted = new LevelOfTrustValidationEntry { MailIsTrusted = true };
            untrusted.Update(scored, new Trace());
            Assert.False(untrusted.MailIsTrusted);
        }
    }
}
