/*
 * Gathers the MIME type strings that detectors report, plus IsMimeType, the one comparison that
 * the Office and PDF helpers build their checks on. Several values put a variant word into the
 * string, such as macroenabled-, oleobject- or encrypted-, or a suffix such as +pdf or +archive,
 * so each variant is a separate type to test. Every check is a whole-string comparison that
 * ignores case, so two different strings never match each other, even when they name related
 * formats.
 */
using System;

namespace Brarebex.EvdaDor.Mime
{
    /// <summary>
    /// The members are public const, so their values are copied into every calling assembly at
    /// compile time; if a string here changes, callers see the new value only after they are
    /// rebuilt.
    /// </summary>
    public static class MimeTypes
    {
        #region Microsoft Office
        /// <summary>
        /// The .main+xml suffix is the Open XML content type of a package's main document part;
        /// IsWordDocument accepts this string and the other four Word Open XML strings below.
        /// </summary>
        public const string WordOpenXmlDocument =
            "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml";

        public const string WordOpenXmlTemplate =
            "application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml";

        public const string WordOpenXmlDocumentWithMacros =
            "application/vnd.ms-word.document.macroEnabled.main+xml";

        public const string WordOpenXmlTemplateWithMacros =
            "application/vnd.ms-word.template.macroEnabledTemplate.main+xml";

        public const string WordOpenXmlDocumentWithOleObjects =
            "application/vnd.ms-word.document.oleObject.main+xml";

        /// <summary>
        /// An add-in string does not make IsExcelSpreadSheet return true; that check accepts the
        /// other Excel Open XML strings in this group.
        /// </summary>
        public const string ExcelOpenXmlDocument =
            "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";

        public const string ExcelOpenXmlTemplate =
            "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml";

        public const string ExcelOpenXmlDocumentWithMacros =
            "application/vnd.ms-excel.sheet.macroEnabled.main+xml";

        public const string ExcelOpenXmlTemplateWithMacros =
            "application/vnd.ms-excel.template.macroEnabled.main+xml";

        public const string ExcelOpenXmlAddinWithMacros = "application/vnd.ms-excel.addin.macroEnabled.main+xml";

        public const string ExcelOpenXmlDocumentWithOleObjects =
            "application/vnd.ms-excel.sheet.oleObject.main+xml";

        /// <summary>
        /// Unlike its neighbours, this string has no +xml suffix, so a caller that tests only the
        /// XML forms misses it; IsExcelSpreadSheet tests it explicitly as its last case.
        /// </summary>
        public const string ExcelOpenXmlBinaryDocument = "application/vnd.ms-excel.sheet.binary.macroEnabled.main";

        public const string PowerPointOpenXmlPresentation =
            "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml";

        public const string PowerPointOpenXmlTemplate =
            "application/vnd.openxmlformats-officedocument.presentationml.template.main+xml";

        public const string PowerPointOpenXmlSlideshow =
            "application/vnd.openxmlformats-officedocument.presentationml.slideshow.main+xml";

        public const string PowerPointOpenXmlPresentationWithMacros =
            "application/vnd.ms-powerpoint.presentation.macroEnabled.main+xml";

        public const string PowerPointOpenXmlTemplateWithMacros =
            "application/vnd.ms-powerpoint.template.macroEnabled.main+xml";

        public const string PowerPointOpenXmlSlideshowWithMacros =
            "application/vnd.ms-powerpoint.slideshow.macroEnabled.main+xml";

        public const string PowerPointOpenXmlAddinWithMacros =
            "application/vnd.ms-powerpoint.addin.macroEnabled.main+xml";

        public const string PowerPointOpenXmlPresentationWithOleObjects =
            "application/vnd.ms-powerpoint.presentation.oleObject.main+xml";

        /// <summary>
        /// Carries no Word or Excel kind of its own; IsWordDocument treats it as Word only for a
        /// .docx or .dotx file name, and IsExcelSpreadSheet treats it as Excel only for .xlsx.
        /// </summary>
        public const string EncryptedOfficeDocument = "application/encryptedofficedocument";

        /// <summary>
        /// The legacy binary forms come in four variants (plain, macroenabled-, encrypted- and
        /// oleobject-), each a separate string; IsWordDocument and IsExcelSpreadSheet list every
        /// variant of their own kind.
        /// </summary>
        public const string LegacyWordDocument = "application/msword";

        public const string LegacyWordDocumentWithMacros = "application/macroenabled-msword";

        public const string EncryptedLegacyWordDocument = "application/encrypted-msword";

        public const string LegacyWordDocumentWithOleObjects = "application/oleobject-msword";

        public const string LegacyExcelDocument = "application/msexcel";

        public const string LegacyExcelDocumentWithMacros = "application/macroenabled-msexcel";

        public const string EncryptedLegacyExcelDocument = "application/encrypted-msexcel";

        public const string LegacyExcelDocumentWithOleObjects = "application/oleobject-msexcel";

        public const string LegacyPowerPointPresentation = "application/mspowerpoint";

        public const string LegacyPowerPointPresentationWithMacros = "application/macroenabled-mspowerpoint";

        public const string EncryptedLegacyPowerPointPresentation = "application/encrypted-mspowerpoint";

        public const string LegacyPowerPointPresentationWithOleObjects =
            "application/oleobject-mspowerpoint";

        /// <summary>
        /// Like EncryptedOfficeDocument, it leaves the kind open: the helpers call it Word for a
        /// .doc or .dot name and Excel for .xls, ignoring case, and otherwise neither.
        /// </summary>
        public const string LegacyOfficeDocument = "application/legacyofficedocument";

        /// <summary>
        /// The Office XML forms keep the same plain, macroenabled- and oleobject- pattern, and each
        /// helper accepts the three strings of its own kind.
        /// </summary>
        public const string ExcelXmlDocument = "application/spreadsheetml";

        public const string ExcelXmlDocumentWithMacros = "application/macroenabled-spreadsheetml";

        public const string ExcelXmlDocumentWithOleObjects = "application/oleobject-spreadsheetml";

        public const string PowerPointXmlPresentation = "application/presentationml";

        public const string PowerPointXmlPresentationWithMacros = "application/macroenabled-presentationml";

        public const string PowerPointXmlPresentationWithOleObjects =
            "application/oleobject-presentationml";

        public const string WordXmlDocument = "application/wordprocessingml";

        public const string WordXmlDocumentWithMacros = "application/macroenabled-wordprocessingml";

        public const string WordXmlDocumentWithOleObjects = "application/oleobject-wordprocessingml";

        #endregion

        #region Microsoft Binary Executables

        public const string WindowsExecutables = "application/x-msdownload";

        #endregion

        #region Java

        public const string JavaApplets = "application/java";

        #endregion

        #region Windows Scripting

        public const string WindowsScriptComponent = "text/scriptlet";

        #endregion

        #region Multimedia

        public const string MidiSequence = "audio/mid";

        public const string WaveAudio = "audio/wav";

        public const string Mpeg4Audio = "audio/mp4";

        public const string Mp3Audio = "audio/mpeg";

        public const string Bmp = "image/bmp";

        public const string Emf = "image/x-emf";

        public const string Gif = "image/gif";

        public const string Jpeg = "image/jpeg";

        public const string Tiff = "image/tiff";

        public const string Wmf = "image/x-wmf";

        public const string Png = "image/png";

        public const string Avi = "video/avi";

        public const string Mpeg = "video/mpeg";

        public const string Flash = "application/x-shockwave-flash";

        public const string FlashVideo = "video/x-flv";

        public const string Mpeg4Video = "video/mp4";

        #endregion

        public const string XmlData = "text/xml";

        public const string RichTextFormat = "text/richtext";

        /// <summary>
        /// The oleobject- prefix inside the text/ subtype keeps RTF with embedded objects apart
        /// from RichTextFormat under the exact comparison in IsMimeType.
        /// </summary>
        public const string RichTextFormatWithOleObjects = "text/oleobject-richtext";

        public const string Html = "text/html";

        public const string Plaintext = "text/plain";

        public const string Calendar = "text/calendar";

        #region PDF

        /// <summary>
        /// IsPdfDocument accepts this string, PdfDocumentWithUrls (which puts url+ before the
        /// subtype) and the six ZUGFeRD strings.
        /// </summary>
        public const string PdfDocument = "application/pdf";
        public const string PdfDocumentWithUrls = "application/url+pdf";

        /// <summary>
        /// Though PostScriptFile, EncryptedPdfDocument and UnprocessablePdfDocument are listed with
        /// the PDF types, they are not in IsPdfDocument's list, so that check returns false for
        /// them.
        /// </summary>
        public const string PostScriptFile = "application/postscript";

        public const string EncryptedPdfDocument = "application/encrypted+pdf";

        public const string UnprocessablePdfDocument = "application/unprocessable+pdf";

        #endregion

        #region Windows Software Installer

        /// <summary>
        /// The database, patch and transform forms each have their own x-ms string, and matching
        /// one does not match the others.
        /// </summary>
        public const string WindowsInstallerDatabase = "application/x-msi";

        public const string WindowsInstallerPatch = "application/x-msp";

        public const string WindowsInstallerTransform = "application/x-mst";

        #endregion

        #region Compressed Files

        /// <summary>
        /// The plain and x- forms of ZIP and gzip are different strings, so a caller that should
        /// accept either form must test both; for example, application/zip tested against
        /// XZipCompressedFile is false.
        /// </summary>
        public const string ZipCompressedFile = "application/zip";

        public const string EncryptedZipCompressedFile = "application/zip-encrypted";

        public const string GzipCompressedFile = "application/gzip";

        public const string XZipCompressedFile = "application/x-zip-compressed";

        public const string XGZipCompressedFile = "application/x-gzip-compressed";

        /// <summary>
        /// The compressed tar forms put the compression after a plus sign, for example
        /// application/tar+xz, and each is distinct from the bare compressor types further down.
        /// </summary>
        public const string Tar = "application/tar";

        public const string TarGzip = "application/tar+gzip";

        public const string TarBzip = "application/tar+bzip";

        public const string TarBzip2 = "application/tar+bzip2";

        public const string TarLzip = "application/tar+lzip";

        public const string TarXz = "application/tar+xz";

        public const string SevenZip = "application/x-7z-compressed";

        public const string AceCompressedFile = "application/x-ace-compressed";

        public const string ArjCompressedFile = "application/x-arj";

        public const string RarCompressedFile = "application/x-rar-compressed";

        public const string BzipCompressedFile = "application/x-bzip";

        public const string Bzip2CompressedFile = "application/x-bzip2";

        public const string LzipCompressedFile = "application/x-lzip";

        public const string XzCompressedFile = "application/x-xz";

        #endregion

        public const string UnprocessableArchive = "application/unprocessable+archive";

        #region Optical media

        public const string IsoImage = "application/x-iso9660-image";

        #endregion

        /// <summary>
        /// The common generic type for binary data that has no more specific type.
        /// </summary>
        public const string GenericBinaryFile = "application/octet-stream";

        public const string ChiasmusEncryptedFile = "x-encrypted/chiasmus";

        #region Microsoft Mail and Messaging

        public const string MsTnef = "application/ms-tnef";

        public const string OutlookMailMessage = "application/vnd.ms-outlook";

        #endregion

        #region Microsoft Shell

        /// <summary>
        /// The binary and text shell-link forms are separate strings, told apart only by the suffix
        /// after shell-link.
        /// </summary>
        public const string MicrosoftBinaryShellLink = "application/shell-link.binary";

        public const string MicrosoftTextShellLink = "application/shell-link.text";

        #endregion

        #region Cryptographic material

        public const string Pkcs7CertificateBundle = "application/x-pkcs7-certificates";

        public const string Pkcs12PrivateKeyBundle = "application/x-pkcs12";

        public const string PkixCertificate = "application/pkix-cert";

        #endregion

        #region AutoCAD

        public const string AutoCadDrawing = "application/acad";

        public const string AutoCadDesignWebFormat = "application/x-dwf";

        public const string AutoCadDrawingInterchangeFormat = "application/x-dxf";

        #endregion

        #region OpenDocument

        public const string OpenDocumentText = "application/vnd.oasis.opendocument.text";

        public const string OpenDocumentTextTemplate = "application/vnd.oasis.opendocument.text-template";

        public const string OpenDocumentDrawing = "application/vnd.oasis.opendocument.graphics";

        public const string OpenDocumentDrawingTemplate = "application/vnd.oasis.opendocument.graphics-template";

        public const string OpenDocumentPresentation = "application/vnd.oasis.opendocument.presentation";

        public const string OpenDocumentPresentationTemplate =
            "application/vnd.oasis.opendocument.presentation-template";

        public const string OpenDocumentSpreadsheet = "application/vnd.oasis.opendocument.spreadsheet";

        public const string OpenDocumentSpreadsheetTemplate =
            "application/vnd.oasis.opendocument.spreadsheet-template";

        public const string OpenDocumentChart = "application/vnd.oasis.opendocument.chart";

        public const string OpenDocumentChartTemplate = "application/vnd.oasis.opendocument.chart-template";

        public const string OpenDocumentImage = "application/vnd.oasis.opendocument.image";

        public const string OpenDocumentImageTemplate = "application/vnd.oasis.opendocument.image-template";

        public const string OpenDocumentFormula = "application/vnd.oasis.opendocument.formula";

        public const string OpenDocumentFormulaTemplate = "application/vnd.oasis.opendocument.formula-template";

        public const string OpenDocumentMasterDocument = "application/vnd.oasis.opendocument.text-master";

        public const string OpenDocumentMasterDocumentTemplate =
            "application/vnd.oasis.opendocument.text-master-template";

        public const string OpenDocumentHtmlTemplate = "application/vnd.oasis.opendocument.text-web";

        public const string OpenDocumentDatabase = "application/vnd.oasis.opendocument.database";
        /// <summary>
        /// Both database strings are kept; because IsMimeType compares whole strings, a caller that
        /// accepts either must test each one.
        /// </summary>
        public const string OpenDocumentDatabase2 = "application/vnd.oasis.opendocument.base";

        #endregion

        public const string WindowsImagingFormat = "application/x-ms-wim";

        #region ZUGFeRD

        /// <summary>
        /// IsPdfDocument counts all six ZUGFeRD strings as PDF.
        /// </summary>
        public const string ZugferdXRechnung = "application/x-zugferd-xrechnung";

        public const string ZugferdBasic = "application/x-zugferd-basic";
        public const string ZugferdBasicWl = "application/x-zugferd-basic-wl";
        public const string ZugferdEn16931 = "application/x-zugferd-en16931";
        public const string ZugferdExtended = "application/x-zugferd-extended";
        public const string ZugferdMinimum = "application/x-zugferd-minimum";

        #endregion
        /// <summary>
        /// Sits outside the ZUGFeRD group and is not among the strings IsPdfDocument accepts.
        /// </summary>
        public const string XRechnung = "application/x-rechnung";

        /// <summary>
        /// Returns true when actual equals expected, ignoring case. Both arguments are checked
        /// before the comparison, expected first, so when both are null the exception names
        /// expected.
        /// </summary>
        public static bool IsMimeType(string? actual, string expected)
        {
            // An empty expected string throws the same ArgumentNullException as a null one.
            if (string.IsNullOrEmpty(expected))
            {
                throw new ArgumentNullException(nameof(expected));
            }
            // Although actual is nullable, null throws here; IsPdfDocument passes its own nullable
            // argument straight through, so a null type that reaches it throws rather than
            // returning false.
            if (actual == null)
            {
                throw new ArgumentNullException(nameof(actual));
            }
            // Ordinal comparison that ignores case, with no trimming or parameter handling:
            // Application/PDF matches PdfDocument, but "application/pdf; charset=x" or a value
            // with a trailing space does not.
            return string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
        }
    }
}
