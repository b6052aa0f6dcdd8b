using System.Configuration;
using Brarebex.EvdaDor.ProxySystem;

namespace Brarebex.EvdaDor.Configuration
{
    /// <summary>
    /// Configuration element for the EvdaDor SmartDSN feature.
    /// </summary>
    /// <remarks>
    /// For reference, here is an example configuration element:
    /// <c>
    /// <dsnHandling smartDsnHandling="automatic" invalidDsnDetentionPoints="50" incompleteDsnDetentionPoints="5" validDsnBonusPoints="50" />
    /// </c>
    /// </remarks>
    public class DsnHandlingConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Obtains (or receives) the value that configures behavior for SmartDSN.
        /// </summary>
        [ConfigurationProperty("smartDsnHandling", IsRequired = false, DefaultValue = SmartDsnHandling.Automatic)]
        public SmartDsnHandling SmartDsnHandling
        {
            get { return (SmartDsnHandling)this["smartDsnHandling"]; }
            set { this["smartDsnHandling"] = value; }
        }

        /// <summary>
        /// The point values default to 50, 5 and 50 when the attributes are missing, matching the
        /// example in the summary.
        /// </summary>
        [ConfigurationProperty("invalidDsnDetentionPoints", IsRequired = false, DefaultValue = 50)]
        public int InvalidDsnDetentionPoints
        {
            get { return (int)this["invalidDsnDetentionPoints"]; }
            set { this["invalidDsnDetentionPoints"] = value; }
        }

        [ConfigurationProperty("incompleteDsnDetentionPoints", IsRequired = false, DefaultValue = 5)]
        public int IncompleteDsnDetentionPoints
        {
            get { return (int)this["incompleteDsnDetentionPoints"]; }
            set { this["incompleteDsnDetentionPoints"] = value; }
        }

        [ConfigurationProperty("validDsnBonusPoints", IsRequired = false, DefaultValue = 50)]
        public int ValidDsnBonusPoints
        {
            get { return (int)this["validDsnBonusPoints"]; }
            set { this["validDsnBonusPoints"] = value; }
        }
    }
}
