/*
 * Holds trust scoring settings: nested DsnHandling, subject prefix and stop word lists, two bonus
 * values, a trust threshold and an optional SclWeight. After loading, PostDeserialize turns a
 * negative SclWeight into null. Two attributes that have no property here are accepted and
 * dropped, so files that contain them still load.
 */
using System.Configuration;
using System.ComponentModel;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class LevelOfTrustConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("dsnHandling")]
        public DsnHandlingConfigurationElement DsnHandling =>
            (DsnHandlingConfigurationElement) this["dsnHandling"];

        [ConfigurationProperty("useEnvelopeSenderAddressOnly", DefaultValue = false)]
        public bool UseEnvelopeSenderAddressOnly
        {
            get { return (bool) this["useEnvelopeSenderAddressOnly"]; }
            set { this["useEnvelopeSenderAddressOnly"] = value; }
        }

        [ConfigurationProperty("waitForBody", DefaultValue = false)]
        public bool WaitForBody
        {
            get { return (bool) this["waitForBody"]; }
            set { this["waitForBody"] = value; }
        }

        [ConfigurationProperty("subjectPrefixes")]
        public StringElementCollection SubjectPrefixes => (StringElementCollection) this["subjectPrefixes"];

        [ConfigurationProperty("stopWords")]
        public StringElementCollection StopWords => (StringElementCollection) this["stopWords"];

        /// <summary>
        /// The defaults of 200 and 25 here, and 40 for the threshold below, apply only when the
        /// attribute is missing. This element enforces no range on any of them.
        /// </summary>
        [ConfigurationProperty("addressPairingTrustBonus", DefaultValue = 200, IsRequired = false)]
        public int AddressPairingTrustBonus
        {
            get { return (int) this["addressPairingTrustBonus"]; }
            set { this["addressPairingTrustBonus"] = value; }
        }

        [ConfigurationProperty("domainTrustBonus", DefaultValue = 25, IsRequired = false)]
        public int DomainTrustBonus
        {
            get { return (int) this["domainTrustBonus"]; }
            set { this["domainTrustBonus"] = value; }
        }

        [ConfigurationProperty("requireAuthenticationForAllBonuses", DefaultValue = true, IsRequired = false)]
        public bool RequireAuthenticationForAllBonuses
        {
            get { return (bool) this["requireAuthenticationForAllBonuses"]; }
            set { this["requireAuthenticationForAllBonuses"] = value; }
        }

        [ConfigurationProperty("isAutomaticFreemailerDetectionEnabled", DefaultValue = true, IsRequired = false)]
        public bool IsAutomaticFreemailerDetectionEnabled
        {
            get { return (bool) this["isAutomaticFreemailerDetectionEnabled"]; }
            set { this["isAutomaticFreemailerDetectionEnabled"] = value; }
        }

        /// <summary>
        /// Null means no weight is configured. A negative value read from the file is turned into
        /// null by PostDeserialize.
        /// </summary>
        [ConfigurationProperty("sclWeight", DefaultValue = null, IsRequired = false)]
        public int? SclWeight
        {
            get { return (int?) this["sclWeight"]; }
            set { this["sclWeight"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Both attributes are consumed and ignored. Returning true keeps them from raising a
            // configuration error.
            if (name == "markMailsAsTrusted")
            {
                return true;
            }
            if (name == "disableFiltersOnTrustedMails")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        [ConfigurationProperty("thresholdForTrustedMails", DefaultValue = 40)]
        public int ThresholdForTrustedMails
        {
            get { return (int) this["thresholdForTrustedMails"]; }
            set { this["thresholdForTrustedMails"] = value; }
        }

        protected override void PostDeserialize()
        {
            // Base processing runs first, so the loaded value is in place before it is checked.
            base.PostDeserialize();

            // A null weight compares false here and stays null. For example, -5 becomes null,
            // while 0 and positive values are kept.
            if (SclWeight < 0)
            {
                SclWeight = null;
            }
        }
    }
}
