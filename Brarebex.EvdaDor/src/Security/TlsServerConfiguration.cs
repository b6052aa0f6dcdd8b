namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Type of TLS server configuration.
    /// Keep in synch with the similar enum in NSP.Server.Configuration.AdvancedSettings.TlsConfiguration.
    /// </summary>
    public enum TlsServerConfiguration
    {
        /// <summary>
        /// Unset value; the configuration choices follow it.
        /// </summary>
        None,

        /// <summary>
        /// Use protocols and cipher suites according to current best practices
        /// </summary>
        BestPractices,

        /// <summary>
        /// Use the system's default TLS configuration.
        /// </summary>
        Default,

        /// <summary>
        /// Use a modified TLS configuration.
        /// </summary>
        Modified
    }
}
