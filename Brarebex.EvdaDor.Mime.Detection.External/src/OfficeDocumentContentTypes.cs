/*
 * Holds the content types that mark a package's main part as a Word, Excel or PowerPoint Open XML
 * document, in one set shared by every caller.
 */
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Mime.Detection.External
{
	/// <summary>
	/// The set uses the default comparer, so lookups are ordinal and case-sensitive, and a type
	/// listed twice keeps one entry.
	/// </summary>
	internal static class OfficeDocumentContentTypes
	{
		/// <summary>
		/// The content types of an Office Open XML package's main part.
		/// </summary>
		public static readonly HashSet<string> OfficeOpenXmlMainPartContentTypes = new HashSet<string>
		{
			MimeTypes.WordOpenXmlDocument,
			MimeTypes.WordOpenXmlTemplate,
			MimeTypes.WordOpenXmlDocumentWithMacros,
			MimeTypes.WordOpenXmlTemplateWithMacros,
			MimeTypes.ExcelOpenXmlDocument,
			MimeTypes.ExcelOpenXmlTemplate,
			MimeTypes.ExcelOpenXmlDocumentWithMacros,
			MimeTypes.ExcelOpenXmlTemplateWithMacros,
			MimeTypes.ExcelOpenXmlAddinWithMacros,
			MimeTypes.ExcelOpenXmlBinaryDocument,
			MimeTypes.PowerPointOpenXmlPresentation,
			MimeTypes.PowerPointOpenXmlTemplate,
			MimeTypes.PowerPointOpenXmlSlideshow,
			MimeTypes.PowerPointOpenXmlPresentationWithMacros,
			MimeTypes.PowerPointOpenXmlTemplateWithMacros,
			MimeTypes.PowerPointOpenXmlSlideshowWithMacros,
			MimeTypes.PowerPointOpenXmlAddinWithMacros
		};
	}
}
