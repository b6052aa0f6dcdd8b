using System.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Holds the URL of the service for o365 automatic enrollment.
    /// </summary>
    public class Office365AutoEnrollmentServiceRootConfigurationelement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the URL of the o365 cloud identity service.
        /// </summary>
        [ConfigurationProperty("url", DefaultValue = "enrollment.service.example")]
        public string Url
        {
            get
            {
                // Without a "url" attribute this returns the DefaultValue instead of null.
                return (string)this["url"];
            }
            set
            {
                this["url"] = value;
            }
        }
    }
}
