namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// The value of one custom field of a user.
    /// </summary>
    public interface ICustomFieldValue
    {
        int Id { get; }

        string Value { get; }
    }
}
