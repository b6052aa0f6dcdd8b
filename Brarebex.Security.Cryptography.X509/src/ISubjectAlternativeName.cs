namespace Brarebex.Security.Cryptography.X509Certificates
{
    /// <summary>
    /// One GeneralName of a subject alternative name: its kind and its text.
    /// </summary>
    public interface ISubjectAlternativeName
    {
        SubjectAlternativeNameQualifier Qualifier { get; }

        string Value { get; }
    }
}
