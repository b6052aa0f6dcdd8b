namespace Brarebex.EvdaDor.Text
{
    /// <summary>
    /// Behavior to decide what to do, when the desired name is already used by another asset.
    /// </summary>
    public enum AssetAddBehavior
    {
        /// <summary>
        /// No behavior was chosen.
        /// </summary>
        None,
        /// <summary>
        /// If asset with given name already exists overwrite it.
        /// </summary>
        OverwriteExisting,
        /// <summary>
        /// If asset with given name already exists create numbered version of asset in the format NAME_XX.EXTENSION
        /// </summary>
        NumberAsset
    }
}
