/*
 * Abstract base for the corporate mail server entries. It stores an optional comment, settable
 * only through the protected constructor or configuration loading. Each subclass must supply its
 * own Id string.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public abstract class CorporateMailServerConfigurationElement : SerializableConfigurationElement
    {
        [ConfigurationProperty("comment", IsRequired = false)]
        public string Comment
        {
            get { return (string)this["comment"]; }
            private set { this["comment"] = value; }
        }

        public abstract string Id { get; }

        protected CorporateMailServerConfigurationElement()
        {
        }

        protected CorporateMailServerConfigurationElement(string comment)
        {
            Comment = comment;
        }
    }
}
