/*
 * Corporate mail server entry for an SMTP login, written under the element name
 * "usernamePassword". It holds a username and a password hash as plain attributes. The constructor
 * stores both values without checks, so null or empty values are accepted.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    /// <summary>
    /// Appropriate configuration element to define username/password authenticated SMTP logins.
    /// </summary>
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateUsernamePasswordConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "usernamePassword";

        public CorporateUsernamePasswordConfigurationElement()
        {
        }

        public CorporateUsernamePasswordConfigurationElement(string username, string passwordHash, string comment, IEnumerable<string> associatedOwnedDomains) : base(comment, associatedOwnedDomains)
        {
            Username = username;
            PasswordHash = passwordHash;
        }

        /// <summary>
        /// Gets the configuration element name.
        /// </summary>
        /// <value>
        /// The configuration element name.
        /// </value>
        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        public override string Id
        {
            // Id prefixes the username with "Username: ", so "svc" gives "Username: svc". A null
            // username gives just "Username: ".
            get { return "Username: " + Username; }
        }

        [ConfigurationProperty("username")]
        public string Username
        {
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        /// <summary>
        /// The value is stored and returned exactly as set; this element applies no hashing or
        /// conversion.
        /// </summary>
        [ConfigurationProperty("passwordHash")]
        public string PasswordHash
        {
            get { return (string)this["passwordHash"]; }
            set { this["passwordHash"] = value; }
        }
    }
}
