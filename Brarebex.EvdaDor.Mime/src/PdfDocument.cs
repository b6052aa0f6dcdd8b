/*
 * Tells whether a detected MIME type is a PDF by comparing it, ignoring case, with the plain and
 * URL-carrying PDF types and the six ZUGFeRD types; a null type throws from IsMimeType.
 */
namespace Brarebex.EvdaDor.Mime
{
    public static class PdfDocument
    {
        public static bool IsPdfDocument(string? mimeType)
        {
            return MimeTypes.IsMimeType(mimeType, MimeTypes.PdfDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.PdfDocumentWithUrls) ||

                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdXRechnung) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdBasic) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdBasicWl) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdEn16931) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdExtended) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ZugferdMinimum);
        }
    }
}
