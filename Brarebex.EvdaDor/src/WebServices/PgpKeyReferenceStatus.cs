namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The status of a key referenced by a <see cref="PgpKeySigningReference"/>.
    /// </summary>
    public enum PgpKeyReferenceStatus
    {
        Unknown = 0,
        Known,
        NotFound
    }
}
