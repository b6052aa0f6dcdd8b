namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// What the source of a <see cref="ScopedResponseEntry{T}"/> is; for a role the source is its host name.
    /// </summary>
    public enum SourceType
    {
        None = 0,
        Role
    }
}
