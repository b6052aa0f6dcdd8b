/*
 * A mailbox general name held as a UTF-8 string rather than IA5, so its text is not limited to
 * ASCII. The class is sealed, reports the SmtpUtf8Mailbox qualifier and returns the string content
 * as Value.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    /// <summary>
    /// Smtp Name specified in [RFC 8398]
    /// </summary>
    public sealed class SubjectAlternativeSmtpUtf8MailboxName : Asn1Utf8String, ISubjectAlternativeName
    {
        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.SmtpUtf8Mailbox;

        public SubjectAlternativeSmtpUtf8MailboxName(string mailboxName) : base(mailboxName)
        {
        }

        public SubjectAlternativeSmtpUtf8MailboxName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        string ISubjectAlternativeName.Value => Value;
    }
}
