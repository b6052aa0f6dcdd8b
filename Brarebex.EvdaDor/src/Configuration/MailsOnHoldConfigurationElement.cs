/*
 * Holds how long mails on hold are retained. The default text 3.00:00:00 is parsed as a TimeSpan
 * of three days.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class MailsOnHoldConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("retentionPeriod", DefaultValue = "3.00:00:00")]
        public TimeSpan RetentionPeriod
        {
            get => (TimeSpan) this["retentionPeriod"];
            set => this["retentionPeriod"] = value;
        }
    }
}
