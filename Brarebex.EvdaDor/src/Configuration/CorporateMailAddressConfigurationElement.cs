/*
 * Corporate mail server entry identified by a list of allowed address patterns, written under the
 * element name "mailAddress". The pattern constructor passes the comment to the base class. It
 * then wraps each string in an AllowedMailAddressConfigurationElement and appends it to Addresses.
 */
using System;
using System.Configuration;
using System.Linq;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateMailAddressConfigurationElement : CorporateMailServerConfigurationElement
    {
        public const string ElementName = "mailAddress";

        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailAddressConfigurationElement"/> class.
        /// </summary>
        public CorporateMailAddressConfigurationElement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailAddressConfigurationElement"/> class.
        /// </summary>
        /// <param name="addressPatterns">The addresses.</param>
        public CorporateMailAddressConfigurationElement(System.Collections.Generic.IEnumerable<string> addressPatterns, string comment) : base(comment)
        {
            // The pattern sequence is enumerated once here, and a null sequence makes Select throw
            // ArgumentNullException.
            Addresses.AddRange(
                addressPatterns.Select(e => new AllowedMailAddressConfigurationElement {AddressPattern = e}));
        }

        [ConfigurationProperty("addresses")]
        public AllowedMailAddressConfigurationElementCollection Addresses
        {
            get { return (AllowedMailAddressConfigurationElementCollection)this["addresses"]; }
        }

        /// <summary>
        /// Id is a fixed string, so every instance reports the same Id whatever its addresses are.
        /// </summary>
        public override string Id => "MailAddress";
    }
}
