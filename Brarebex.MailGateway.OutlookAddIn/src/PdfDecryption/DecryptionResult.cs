/*
 * Pairs a file name, fixed at construction, with a decryption status that can be set later.
 */
namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
    public class DecryptionResult
    {
        public DecryptionResult(string filename)
        {
            Filename = filename;
        }

        public string Filename
        { get; private set; }
        public DecryptionStatus Status
        { get; set; }

    }
}
