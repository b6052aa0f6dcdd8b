namespace EvdaDor.Common.Data
{
    /// <summary>
    /// Whether an <see cref="ExcessivePermission"/> is a server role or a role in a database.
    /// </summary>
    public enum ExcessivePermissionType
    {
        ServerRole,
        DatabaseRole
    }
}
