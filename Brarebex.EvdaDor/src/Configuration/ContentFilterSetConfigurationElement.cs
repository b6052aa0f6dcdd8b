/*
 * Groups content-filter entries into a named set with optional mail size limits and a
 * nested-archive threshold, all stored through the element indexer. MaxMailSize and
 * AutoUploadToWebPortalThreshold are nullable, so reading an unset one yields null rather than
 * zero. The deserialization hook accepts two attribute names this element does not define and
 * discards their values.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0", false)]
    public class ContentFilterSetConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Obtains a <see cref="ContentFilterSetConfigurationElement"/> that accepts any mail.
        /// </summary>
        [Obsolete("Obsoleted in 14.0", false)]
        public static ContentFilterSetConfigurationElement Any
        {
            // Each read builds a new instance, so changing the result never affects later reads.
            // Setting the threshold to Int32.MaxValue replaces the default of 3.
            get
            {
                return new ContentFilterSetConfigurationElement
                       {
                           RejectNestedArchiveThreshold = Int32.MaxValue // any nested archive will be accepted,
                       };
            }
        }

        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [Obsolete("Obsoleted in 14.0", false)]
        [ConfigurationProperty("filterEntries")]
        public ContentFilterEntryConfigurationElementCollection FilterEntries
        {
            // There is no setter; callers change the entries by modifying the returned collection.
            get { return (ContentFilterEntryConfigurationElementCollection)this["filterEntries"]; }
        }

        [ConfigurationProperty("maxMailSize")]
        public long? MaxMailSize
        {
            get { return (long?)this["maxMailSize"]; }
            set { this["maxMailSize"] = value; }
        }

        [ConfigurationProperty("autoUploadToWebPortalThreshold")]
        public long? AutoUploadToWebPortalThreshold
        {
            get => ((long?)this["autoUploadToWebPortalThreshold"]);
            set => this["autoUploadToWebPortalThreshold"] = value;
        }

        [ConfigurationProperty("rejectNestedArchiveThreshold", DefaultValue = 3)]
        public int RejectNestedArchiveThreshold
        {
            get => (int)this["rejectNestedArchiveThreshold"];
            set => this["rejectNestedArchiveThreshold"] = value;
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Unlike the entry element, these names are compared with ==, so they match only in
            // exact case. Returning true drops the value.
            if (name == "passwordProtectedArchiveHandling" || name == "autoUploadToWebPortalStrategy")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
