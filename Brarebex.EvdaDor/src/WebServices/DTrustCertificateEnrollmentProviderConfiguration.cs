/*
 * Serializable D-Trust provider settings; ConvertToConfigurationElement copies them into a
 * DTrustCertificateProviderConfigurationElement, converting the overrides to Override.
 */
using System;

namespace Brarebex.EvdaDor.WebServices
{
    [Serializable]
    public class DTrustCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public SerializedKeyEntry OperatorCertificate { get; set; }

        public string CertificateTemplateName { get; set; }

        public string OrganizationOverride { get; set; }

        public string DepartmentOverride { get; set; }

        public string CityOverride { get; set; }

        public string StateOrProvinceOverride { get; set; }

        public bool OmitNames { get; set; }

        public string PseudoPrefix { get; set; }

        /// <summary>
        /// Copied unchanged during conversion; InferTemplateTypeFromProductName derives a value
        /// from CertificateTemplateName instead.
        /// </summary>
        public DTrustCertificateEnrollmentTemplateType TemplateType { get; set; }
    }
}
