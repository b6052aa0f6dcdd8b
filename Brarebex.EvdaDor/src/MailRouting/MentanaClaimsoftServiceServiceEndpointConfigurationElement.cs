/*
 * Adds a service URL to the inherited username, password and enabled setting of an authenticated
 * endpoint.
 */
using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    public sealed class MentanaClaimsoftServiceServiceEndpointConfigurationElement : NetworkAuthenticationConfigurationElement
    {
        [ConfigurationProperty("url")]
        public Uri Url
        {
            get { return (Uri)this["url"]; }
            set { this["url"] = value; }
        }
    }
}
