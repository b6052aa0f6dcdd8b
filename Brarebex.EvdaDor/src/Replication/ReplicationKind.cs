namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// The replication kind specifies the way the replication should be interpreted.
    /// </summary>
    public enum ReplicationKind
    {
        /// <summary>
        /// Not used. Inform you that something has gone wrong.
        /// </summary>
        None,
        /// <summary>
        /// The serialized object is to be interpreted as whole list. This overwrites all present values so be carefull. This is the preferred way.
        /// </summary>
        FullReplication,
        /// <summary>
        /// This means that the serialized object is a list of new items. The list has to be added, but the existing items are left untouched.
        /// </summary>
        Add,
        /// <summary>
        /// This means that the new object has to be updated in Replication dictionaries on the target.
        /// </summary>
        Update,
        /// <summary>
        /// This means that the object is to be removed in Replication dictionaries on the target.
        /// </summary>
        Remove
    }
}
