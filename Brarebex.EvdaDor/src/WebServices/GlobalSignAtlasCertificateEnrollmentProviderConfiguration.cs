/*
 * Serializable GlobalSign Atlas provider settings. During conversion, the city, department and
 * state overrides become the element's LocalityOverride, OrganitzationalUnitOverride and
 * StateOverride, each through the Override conversion, and validity is kept in months.
 */
using System;

namespace Brarebex.EvdaDor.WebServices
{
    [Serializable]
    public class GlobalSignAtlasCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public string ApiKey { get; set; }

        public int ApiSecretId { get; set; }

        public string MTlsCertificateThumbprint { get; set; }

        public int ValidityInMonth { get; set; }

        public string OrganizationOverride { get; set; }

        public string DepartmentOverride { get; set; }

        public string CityOverride { get; set; }

        public string StateOrProvinceOverride { get; set; }

        public string CountryOverride { get; set; }
        public bool OmitNames { get; set; }

        public string PseudoPrefix { get; set; }
    }
}
