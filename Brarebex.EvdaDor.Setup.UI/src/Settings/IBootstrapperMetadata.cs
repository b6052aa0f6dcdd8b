namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// Contains minimal metadata of the used bootstrapper bundle.
    /// </summary>
    public interface IBootstrapperMetadata
    {
        /// <summary>
        /// Gets the name of the bundle.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the name of the log file
        /// </summary>
        string LogFileName { get; }

        /// <summary>
        /// Nullable result: callers must handle a package id the bundle does not contain.
        /// </summary>
        Package? GetPackageOrDefault(string id);
    }
}
