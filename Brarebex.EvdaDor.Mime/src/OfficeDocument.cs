/*
 * Decides from a detected MIME type, and for some types the file name, whether content is a Word
 * document or an Excel spreadsheet. Each check first strips characters the platform forbids in
 * file names and takes the extension, then runs a chain of MimeTypes.IsMimeType tests. The two
 * generic types, LegacyOfficeDocument and EncryptedOfficeDocument, count only with a matching
 * extension. A null mimeType makes the first test throw, while a null or extension-less file name
 * only fails the extension cases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.EvdaDor.Mime
{
    public static class OfficeDocument
    {
        /// <summary>
        /// Filled from Path.GetInvalidFileNameChars, so the set depends on the platform: Windows
        /// rejects many characters, while Unix-like systems reject only '/' and the null character.
        /// </summary>
        private static readonly HashSet<char> IllegalFilenameCharacters = new(Path.GetInvalidFileNameChars());

        public static bool IsWordDocument(string mimeType, string fileName)
        {
            // Path.GetExtension keeps the dot and the case, so "Report.DOC" gives ".DOC", which is
            // matched below ignoring case; a null name gives null, which matches no extension.
            string extension = Path.GetExtension(CleanseFilename(fileName));

            return MimeTypes.IsMimeType(mimeType, MimeTypes.WordOpenXmlDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordOpenXmlDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordOpenXmlDocumentWithOleObjects) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordOpenXmlTemplateWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordOpenXmlTemplate) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyWordDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyWordDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyWordDocumentWithOleObjects) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.EncryptedLegacyWordDocument) ||
                (MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyOfficeDocument) &&
                (StringComparer.OrdinalIgnoreCase.Equals(".doc", extension) ||
                StringComparer.OrdinalIgnoreCase.Equals(".dot", extension))) ||
                (MimeTypes.IsMimeType(mimeType, MimeTypes.EncryptedOfficeDocument) &&
                (StringComparer.OrdinalIgnoreCase.Equals(".docx", extension) ||
                StringComparer.OrdinalIgnoreCase.Equals(".dotx", extension))) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordXmlDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordXmlDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.WordXmlDocumentWithOleObjects);
        }

        public static bool IsExcelSpreadSheet(string mimeType, string fileName)
        {
            string extension = Path.GetExtension(CleanseFilename(fileName));

            return MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlDocumentWithOleObjects) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlTemplate) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlTemplateWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyExcelDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyExcelDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyExcelDocumentWithOleObjects) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.EncryptedLegacyExcelDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.LegacyOfficeDocument) && StringComparer.OrdinalIgnoreCase.Equals(".xls", extension) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.EncryptedOfficeDocument) && StringComparer.OrdinalIgnoreCase.Equals(".xlsx", extension) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelXmlDocument) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelXmlDocumentWithMacros) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelXmlDocumentWithOleObjects) ||
                MimeTypes.IsMimeType(mimeType, MimeTypes.ExcelOpenXmlBinaryDocument);
        }

        /// <summary>
        /// Removes every character found in IllegalFilenameCharacters, so on Windows "bad|name.doc"
        /// becomes "badname.doc"; a null input comes back as null.
        /// </summary>
        private static string CleanseFilename(string? input)
        {
            if (input == null)
            {
                return null;
            }

            var output = new StringBuilder(input);

            // Walking from the end means a removal only shifts characters that were already
            // checked, so no index is skipped.
            for (int i = output.Length - 1; i >= 0; --i)
            {
                if (IllegalFilenameCharacters.Contains(output[i]))
                {
                    output.Remove(i, 1);
                }
            }

            return output.ToString();
        }
    }
}
