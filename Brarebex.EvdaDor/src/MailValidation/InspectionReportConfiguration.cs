/*
 * Holds inspection report settings: which report types to produce, how reports are attached, a
 * serialized key entry, the HTML card template file name and the available templates.
 */
using Brarebex.EvdaDor.MailValidation.Extensibility;

namespace Brarebex.EvdaDor.MailValidation
{
    public sealed class InspectionReportConfiguration
    {
        public InspectionReportTypes Types { get; set; }

        public InspectionReportAttachBehaviour AttachBehaviour { get; set; }

        public WebServices.SerializedKeyEntry Certificate { get; set; }

        public string HtmlCardTemplateFilename { get; set; }

        public string[] AvailableTemplates { get; set; }
    }
}
