namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The kind of an audited web service operation.
    /// </summary>
    public enum AuditActionType
    {
        Read,
        Create,
        Update,
        Delete
    }
}
