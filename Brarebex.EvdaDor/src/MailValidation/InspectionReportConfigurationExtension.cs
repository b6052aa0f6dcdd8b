/*
 * Converts inspection report settings between their configuration element and the runtime
 * configuration. On the way in it resolves the stored certificate thumbprint to a certificate
 * entry, and on the way out it keeps only the thumbprint.
 */
using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.MailValidation
{
	public static class InspectionReportConfigurationExtension
	{
		public static InspectionReportConfiguration ToConfiguration(this InspectionReportConfigurationElement configuration, ICertificateService certificateService, int tenantId)
		{
			// The certificate is searched by thumbprint in the tenant's My store across both
			// service and Windows locations; the template list is fixed to two names rather than
			// read from the element.
			return new InspectionReportConfiguration
			{
				AttachBehaviour = configuration.AttachBehaviour,
				Types = configuration.Types,
				Certificate = configuration.CertificateThumbprint.ConvertToCertificateEntry(t => certificateService.FindX509CertificateByThumbprint(tenantId, configuration.CertificateThumbprint, CertificateStoreId.My, null, CertificateStoreLocations.Service | CertificateStoreLocations.Windows)),
				HtmlCardTemplateFilename = configuration.HtmlReportTemplateFilename,
				AvailableTemplates = new[]
					{
						"Deutsch",
						"English",
					},
			};
		}

		/// <summary>
		/// AvailableTemplates has no counterpart in the element, and of the certificate only its
		/// thumbprint is stored.
		/// </summary>
		public static InspectionReportConfigurationElement ToConfigurationElement(this InspectionReportConfiguration newConfiguration)
		{
			return new InspectionReportConfigurationElement
			{
				AttachBehaviour = newConfiguration.AttachBehaviour,
				Types = newConfiguration.Types,
				CertificateThumbprint = newConfiguration.Certificate.Thumbprint,
				HtmlReportTemplateFilename = newConfiguration.HtmlCardTemplateFilename,
			};
		}
	}
}
