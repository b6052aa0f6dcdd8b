/*
 * One processing instruction made of five strings: its Name, which the collection uses as the key,
 * a subject prefix override, a default prefix, a header name and an additional header. None of
 * them has a default value declared here.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class ProcessingInstructionConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("name")]
        public string Name
        {
            get => (string) this["name"];
            set => this["name"] = value;
        }

        [ConfigurationProperty("subjectPrefixOverride")]
        public string SubjectPrefixOverride
        {
            get => (string) this["subjectPrefixOverride"];
            set => this["subjectPrefixOverride"] = value;
        }

        [ConfigurationProperty("defaultPrefix")]
        public string DefaultPrefix
        {
            get => (string) this["defaultPrefix"];
            set => this["defaultPrefix"] = value;
        }

        [ConfigurationProperty("headerName")]
        public string HeaderName
        {
            get => (string) this["headerName"];
            set => this["headerName"] = value;
        }

        [ConfigurationProperty("additionalHeader")]
        public string AdditionalHeader
        {
            get => (string) this["additionalHeader"];
            set => this["additionalHeader"] = value;
        }
    }
}
