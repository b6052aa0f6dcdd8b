/*
 * Maps a "recallService" configuration element whose "address" attribute is converted to a Uri,
 * and builds a lookup key from that address's host.
 */
namespace Brarebex.EvdaDor.Configuration
{
    public class RecallServiceConnectionConfigurationElement : RoleConnectionConfigurationElement
    {
        public override string ConfigurationElementName => ElementName;

        internal const string ElementName = "recallService";

        [System.Configuration.ConfigurationProperty("address")]
        [System.ComponentModel.TypeConverter(typeof(System.UriTypeConverter))]
        public System.Uri Address
        {
            get => this["address"] as System.Uri;
            set => this["address"] = value;
        }

        /// <summary>
        /// Path and port are dropped, so two addresses on the same host yield the same
        /// "RecallService:" key; an unset address makes this getter throw.
        /// </summary>
        public override string Key => $"RecallService:{Address.Host}";
    }
}
