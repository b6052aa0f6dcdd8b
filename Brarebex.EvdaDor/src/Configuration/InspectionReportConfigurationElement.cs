using System.Configuration;
using Brarebex.Configuration;
using Brarebex.EvdaDor.MailValidation.Extensibility;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class InspectionReportConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Defines which inspection reports should be created.
        /// </summary>
        [ConfigurationProperty("types", IsRequired = false)]
        public InspectionReportTypes Types
        {
            get { return (InspectionReportTypes)this["types"]; }
            set { this["types"] = value; }
        }

        /// <summary>
        /// Defines how the inspection report should be attached.
        /// </summary>
        [ConfigurationProperty("attachBehaviour", IsRequired = false)]
        public InspectionReportAttachBehaviour AttachBehaviour
        {
            get { return (InspectionReportAttachBehaviour)this["attachBehaviour"]; }
            set { this["attachBehaviour"] = value; }
        }

        /// <summary>
        /// The thumbprint of a certificate to encrypt the attachment with. Can be empty for no encryption.
        /// </summary>
        [ConfigurationProperty("certificateThumbprint", IsRequired = false)]
        public string CertificateThumbprint
        {
            get { return (string)this["certificateThumbprint"]; }
            set { this["certificateThumbprint"] = value; }
        }

        /// <summary>
        /// The filename of the HTML process card template.
        /// </summary>
        [ConfigurationProperty("htmlReportTemplateFilename")]
        public string HtmlReportTemplateFilename
        {
            get { return (string)this["htmlReportTemplateFilename"]; }
            set { this["htmlReportTemplateFilename"] = value; }
        }

        // This method is called when an unknown attribute is found while deserializing.
        // This way it continues to work with older version 12.0 configs
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Attribute names from the 12.0 layout are mapped onto the current properties; any
            // other unknown name goes to the base class.
            switch (name)
            {
                case "processCardTypes":
                    // The old value is parsed into the enum type, and a value that does not parse
                    // throws during loading.
                    Types = Enum<InspectionReportTypes>.Parse(value);
                    return true;

                case "htmlProcessCardTemplateFilename":
                    HtmlReportTemplateFilename = value;
                    return true;

                default:
                    return base.OnDeserializeUnrecognizedAttribute(name, value);
            }
        }
    }
}
