/*
 * Describes an obsolete corporate mail tenant entry. It adds a tenant name and certificate
 * revocation settings to the associated-domain base element. The tenant name is checked by the
 * constructor and also forms the Id shown for the entry. An endpointType attribute found in a file
 * is accepted during loading and then discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Configuration;


namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateMailOffice365TenantConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "office365";

        public override string ConfigurationElementName => ElementName;

        [ConfigurationProperty("tenantName")]
        public string TenantName
        {
            get { return (string) this["tenantName"]; }
            private set { this["tenantName"] = value; }
        }
        
        /// <summary>
        /// The Id is built by concatenation, e.g. tenant abc gives "Office 365: abc". A null tenant
        /// name yields just the prefix, because string concatenation treats null as empty.
        /// </summary>
        public override string Id => @"Office 365: " + TenantName;
        
        /// <summary>
        /// These revocation settings use the standard X509 chain values. When the attributes are
        /// absent, online checking with the root certificate excluded applies.
        /// </summary>
        [ConfigurationProperty("certificateRevocationCheck", DefaultValue = X509RevocationMode.Online)]
        public X509RevocationMode CertificateRevocationCheck
        {
            get { return (X509RevocationMode) this["certificateRevocationCheck"]; }
            set { this["certificateRevocationCheck"] = value; }
        }

        [ConfigurationProperty("certificateRevocationScope", DefaultValue = X509RevocationFlag.ExcludeRoot)]
        public X509RevocationFlag CertificateRevocationScope
        {
            get { return (X509RevocationFlag) this["certificateRevocationScope"]; }
            set { this["certificateRevocationScope"] = value; }
        }

        [ConfigurationProperty("isLegacyGermanCloudTenant", DefaultValue = false)]
        public bool IsLegacyGermanCloudTenant
        {
            get { return (bool) this["isLegacyGermanCloudTenant"]; }
            set { this["isLegacyGermanCloudTenant"] = value; }
        }

        public CorporateMailOffice365TenantConfigurationElement()
        {
        }

        public CorporateMailOffice365TenantConfigurationElement(string tenantName, string comment, IEnumerable<string> associatedOwnedDomains) : base(comment, associatedOwnedDomains)
        {
            // An empty name is rejected as well, with ArgumentNullException in both cases. By this
            // point the base constructor has already taken the comment and domains.
            if (tenantName.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(tenantName));
            }

            TenantName = tenantName;
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Returning true swallows endpointType, so files that still contain it load instead of
            // raising a configuration error. Its value is not kept anywhere.
            if (name == "endpointType")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
