namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Describes the operation to apply to a certificate store configuration.
    /// </summary>
    public enum ReplicationArtifactAction
    {
        /// <summary>
        /// No action.
        /// </summary>
        None,
        /// <summary>
        /// Indicates that certificates shall be added to the list of trusted certificates.
        /// </summary>
        Create,
        /// <summary>
        /// Indicates that certificates shall be removed from the list of trusted certificates.
        /// </summary>
        Update,
        /// <summary>
        /// Specifies that the certificates shall be moved between trust levels.
        /// </summary>
        Delete
    }
}
