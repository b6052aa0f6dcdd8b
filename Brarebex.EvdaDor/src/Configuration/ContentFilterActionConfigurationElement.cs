/*
 * Holds the attachment handling settings of a content filter action as attributes of a
 * configuration element: converting Office documents to PDF, administrative approval, sandbox
 * analysis and keeping attachments on the web portal. Each property reads and writes the base
 * element's property bag under a string key that must equal the name in its ConfigurationProperty
 * attribute. The class is abstract, so only derived action elements are created, and nothing here
 * acts on the settings or checks them against each other.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.ServiceConfiguration;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// The settings that the SMTP and the web portal content filter actions share.
	/// </summary>
	public abstract class ContentFilterActionConfigurationElement : ExportableConfigurationElement
	{
		/// <summary>
		/// The name of the action; the key in its collection.
		/// </summary>
		[ConfigurationProperty("name")]
		public string Name
		{
			// The indexer key has to match the attribute name above; if the two differ, the getter
			// and the declared attribute refer to different entries.
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}

		[ConfigurationProperty("removeActiveContentFromPdf")]
		public bool RemoveActiveContentFromPdf
		{
			// The bool cast unboxes the stored value, so the entry must hold a bool of exactly
			// that type.
			get { return (bool)this["removeActiveContentFromPdf"]; }
			set { this["removeActiveContentFromPdf"] = value; }
		}

		[ConfigurationProperty("convertWordDocumentToPdf")]
		public bool ConvertWordDocumentToPdf
		{
			// The Word, Excel and PowerPoint conversion switches are independent of each other,
			// and each covers one document family.
			get { return (bool)this["convertWordDocumentToPdf"]; }
			set { this["convertWordDocumentToPdf"] = value; }
		}

		[ConfigurationProperty("convertExcelDocumentToPdf")]
		public bool ConvertExcelDocumentToPdf
		{
			get { return (bool)this["convertExcelDocumentToPdf"]; }
			set { this["convertExcelDocumentToPdf"] = value; }
		}

		[ConfigurationProperty("convertPowerPointDocumentToPdf")]
		public bool ConvertPowerPointDocumentToPdf
		{
			get { return (bool)this["convertPowerPointDocumentToPdf"]; }
			set { this["convertPowerPointDocumentToPdf"] = value; }
		}

		/// <summary>
		/// What happens to the original of a converted document.
		/// </summary>
		[ConfigurationProperty("originalDocumentRetention")]
		public DocumentRetentionType OriginalDocumentRetention
		{
			// The stored value is unboxed straight to the enum, so it has to be kept as a
			// DocumentRetentionType and not as its underlying number.
			get { return (DocumentRetentionType)this["originalDocumentRetention"]; }
			set { this["originalDocumentRetention"] = value; }
		}

		[ConfigurationProperty("requireAdministrativeApproval")]
		public bool RequireAdministrativeApproval
		{
			get { return (bool)this["requireAdministrativeApproval"]; }
			set { this["requireAdministrativeApproval"] = value; }
		}

		/// <summary>
		/// The time after which an attachment is approved automatically; null for never.
		/// </summary>
		[ConfigurationProperty("autoApprovalThreshold")]
		public TimeSpan? AutoApprovalThreshold
		{
			// The nullable cast turns an absent stored value into null rather than throwing, as a
			// cast to plain TimeSpan would; null is what marks "never".
			get { return (TimeSpan?)this["autoApprovalThreshold"]; }
			set { this["autoApprovalThreshold"] = value; }
		}

		/// <summary>
		/// Whether the administrators are notified of an attachment that awaits approval.
		/// </summary>
		[ConfigurationProperty("sendAdministrativeApproval")]
		public bool SendAdministrativeApproval
		{
			get { return (bool)this["sendAdministrativeApproval"]; }
			set { this["sendAdministrativeApproval"] = value; }
		}

		[ConfigurationProperty("keepAttachmentOnWebPortal")]
		public bool KeepAttachmentOnWebPortal
		{
			get { return (bool)this["keepAttachmentOnWebPortal"]; }
			set { this["keepAttachmentOnWebPortal"] = value; }
		}

		[ConfigurationProperty("analyzeInSandbox")]
		public bool AnalyzeInSandbox
		{
			get { return (bool)this["analyzeInSandbox"]; }
			set { this["analyzeInSandbox"] = value; }
		}

		[ConfigurationProperty("sandboxMaliciousAttachmentAction")]
		public SandboxMaliciousAttachmentAction SandboxMaliciousAttachmentAction
		{
			// Only the setting is stored here; no link to AnalyzeInSandbox or UploadToSandbox is
			// enforced.
			get { return (SandboxMaliciousAttachmentAction)this["sandboxMaliciousAttachmentAction"]; }
			set { this["sandboxMaliciousAttachmentAction"] = value; }
		}

		[ConfigurationProperty("uploadToSandbox")]
		public bool UploadToSandbox
		{
			get { return (bool)this["uploadToSandbox"]; }
			set { this["uploadToSandbox"] = value; }
		}

		[ConfigurationProperty("addInformationalPrefacePage")]
		public bool AddInformationalPrefacePage
		{
			get { return (bool)this["addInformationalPrefacePage"]; }
			set { this["addInformationalPrefacePage"] = value; }
		}

		[ConfigurationProperty("approvalWorkflow")]
		public ApprovalWorkflowMode ApprovalWorkflow
		{
			get { return (ApprovalWorkflowMode)this["approvalWorkflow"]; }
			set { this["approvalWorkflow"] = value; }
		}
	}
}
