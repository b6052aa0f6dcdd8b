/*
 * Corporate mail server entry identified by a certificate thumbprint and written under the element
 * name "certificate". Its Id prefixes the thumbprint with "Thumbprint: ", so a thumbprint "AB12"
 * yields "Thumbprint: AB12".
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateMailCertificateConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "certificate";

        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        [ConfigurationProperty("thumbprint")]
        public string Thumbprint
        {
            get { return (string)this["thumbprint"]; }
            set { this["thumbprint"] = value; }
        }

        public override string Id
        {
            // A null Thumbprint yields just "Thumbprint: ", because string concatenation treats
            // null as empty.
            get { return "Thumbprint: " + Thumbprint; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailCertificateConfigurationElement"/> class.
        /// </summary>
        public CorporateMailCertificateConfigurationElement()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailCertificateConfigurationElement"/> class.
        /// </summary>
        /// <param name="thumbprint">The thumbprint.</param>
        public CorporateMailCertificateConfigurationElement(string thumbprint, string comment, IEnumerable<string> associatedOwnedDomains) : base(comment, associatedOwnedDomains)
        {
            // This check runs after the base constructor has already stored the comment and owned
            // domains. When it succeeds, ArgumentNullException is thrown.
            if (thumbprint.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(thumbprint));
            }

            Thumbprint = thumbprint;
        }
    }
}
