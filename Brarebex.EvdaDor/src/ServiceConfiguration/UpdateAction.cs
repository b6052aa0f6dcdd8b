namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Describes the update operation for an object.
    /// </summary>
    public enum UpdateAction
    {
        /// <summary>
        /// Tells whether a save created a new object or changed an existing one.
        /// </summary>
        None,
        Created,
        Updated
    }
}
