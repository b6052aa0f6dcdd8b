/*
 * Holds a host name and port for a connection, both stored as optional attributes through the
 * element indexer; an absent port reads as 0.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class DigiSealConnectionConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("hostName")]
        public string HostName
        {
            get { return (string)this["hostName"]; }
            set { this["hostName"] = value; }
        }

        [ConfigurationProperty("port")]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }
    }
}
