/*
 * Identifies which Office Open XML document a ZIP stream holds by finding the package's main
 * document part and reading its content type. It also reports an OLE-object variant when embedded
 * OLE objects are found. DetectAsync acts only on ZIP MIME types and calls
 * DetectOfficeDocumentType. That method first tries a direct scan of ZIP entries through
 * SharpCompress, then can fall back to System.IO.Packaging on the same rewound stream. Both paths
 * resolve the officeDocument relationship to a part and look up its content type. They then search
 * the main part, worksheets, slides and slide masters for OLE elements, and map the result through
 * GetContentTypeOrNull.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.XPath;
using SharpCompress.Archives.Zip;
using SharpCompress.Readers;

namespace Brarebex.EvdaDor.Mime.Detection.External.Detectors
{
	/// <summary>
	/// Refines a generic ZIP detection into a specific Office document MIME type; any other input
	/// yields no result.
	/// </summary>
	internal class OfficeOpenXmlDocumentDetector : Detector
	{
		/// <summary>
		/// Disposing the ZipArchive must not close the caller's stream, because the Classic path
		/// seeks back on that same stream afterwards.
		/// </summary>
		private static readonly ReaderOptions DefaultReaderOptions = new ReaderOptions
		{
			LeaveStreamOpen = true
		};

		/// <summary>
		/// Only the stream is inspected; fileName, buffer and encoding play no part, and only the
		/// default Direct method is used from here.
		/// </summary>
		public override Task<DetectorResult?> DetectAsync(string? fileName, byte[]? buffer, Stream? stream,
			string? mimeType, Encoding? encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
		{
			string[] zipTypes = {"application/zip", "application/x-zip-compressed"};

			// A ZIP MIME type gives a result wrapping the detected type, which may itself be null;
			// any other MIME type gives a null result, so other detectors decide.
			if (zipTypes.Any(x => MimeTypes.IsMimeType(x, mimeType)))
				return Task.FromResult<DetectorResult?>(new DetectorResult(DetectOfficeDocumentType(stream)));

			return Task.FromResult<DetectorResult?>(null);
		}

		/// <summary>
		/// Detects if the stream is an office document using a simple heuristic based on the office package layout
		/// </summary>
		/// <param name="stream">The binary stream.</param>
		/// <param name="detectionMethod">The detection method(s) to use</param>
		/// <returns>
		/// Returns mime type if Office Document is found within the package; otherwise null if unable to detect with selected methods
		/// </returns>
		internal string? DetectOfficeDocumentType(Stream? stream, OfficeOpenXmlDocumentDetectionMethod detectionMethod = OfficeOpenXmlDocumentDetectionMethod.Direct)
		{
			// Any exception from a corrupt or non-Office archive becomes null rather than
			// propagating to the caller.
			try
			{
				// A non-null Direct result ends the search, so Classic runs only when Direct is
				// not requested or finds nothing.
				if (detectionMethod.HasFlag(OfficeOpenXmlDocumentDetectionMethod.Direct))
				{
					string? result = GetOfficeMimeTypeDirectOrNull(stream);

					if (result != null)
						return result;
				}

				if (detectionMethod.HasFlag(OfficeOpenXmlDocumentDetectionMethod.Classic))
				{
					// The Direct scan has already moved the stream position, so Packaging must
					// start reading again from offset zero.
					stream!.Seek(0, SeekOrigin.Begin);

					return GetOfficeMimeTypeClassicOrNull(stream);
				}

				return null;
			}
			catch { return null; }
		}

		/// <summary>
		/// Uses the Packaging API: picks the package-level relationship of officeDocument type,
		/// accepting both the transitional and the strict namespace, then finds the part it
		/// targets.
		/// </summary>
		private static string? GetOfficeMimeTypeClassicOrNull(Stream stream)
		{
			Package package = Package.Open(stream, FileMode.Open, FileAccess.Read);

			Uri? mainPart = package.GetRelationships()
				.FirstOrDefault(e =>
					e.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument" || e.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument")
				?.TargetUri;

			if (mainPart == null)
				return null;

			// Relationship targets may lack the leading slash that part URIs carry, so both sides
			// are normalized before comparing.
			mainPart = NormalizeUrl(mainPart);

			PackagePartCollection packageParts = package.GetParts();

			// The part must match the target URI and also carry a known main-part content type;
			// otherwise there is no Office result.
			PackagePart? mainPackagePart = packageParts
				.FirstOrDefault(p => mainPart.Equals(NormalizeUrl(p.Uri)) &&
									OfficeDocumentContentTypes.OfficeOpenXmlMainPartContentTypes.Contains(p.ContentType));

			if (mainPackagePart == null)
				return null;

			// Any part declared with the OLE object content type is enough; if none is found, the
			// document's own parts are scanned for OLE elements.
			bool? hasOleObject = packageParts.Any(p => string.Equals(p.ContentType,
				"application/vnd.openxmlformats-officedocument.oleObject", StringComparison.OrdinalIgnoreCase));

			if (!(hasOleObject ?? false))
				hasOleObject = HasTargetDocumentOleObject(packageParts, mainPackagePart);

			return GetContentTypeOrNull(mainPackagePart.ContentType, hasOleObject);
		}

		/// <summary>
		/// Reads raw ZIP entries: the root relationships file gives the main part's path, and
		/// [Content_Types].xml gives that part's content type.
		/// </summary>
		private static string? GetOfficeMimeTypeDirectOrNull(Stream data)
		{
			if (data == null) throw new ArgumentNullException(nameof(data));

			using (ZipArchive zipFile = ZipArchive.Open(data, DefaultReaderOptions))
			{
				// Both separators are accepted because some archives store entry names with
				// backslashes.
				string[] relationsFilenames = {"_rels\\.rels", "_rels/.rels"};

				ZipArchiveEntry? relationsFile = zipFile.Entries.FirstOrDefault(e =>
					relationsFilenames.Any(x => x.Equals(e.Key, StringComparison.OrdinalIgnoreCase)));

				if (relationsFile == null)
					return null;

				string? target;

				using (Stream zipEntryStream = relationsFile.OpenEntryStream())
				{
					// FirstOrDefault runs the lazy iterator while the entry stream is still open.
					// The leading slash is trimmed because ZIP keys lack it, e.g.
					// "/xl/workbook.xml" becomes "xl/workbook.xml".
					target = GetTargetTypeFromRelations(zipEntryStream, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument",
						"http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument").FirstOrDefault()?.TrimStart('/');

					if (target == null)
						return null;
				}

				ZipArchiveEntry? contentFile =
					zipFile.Entries.FirstOrDefault(e => "[Content_Types].xml".Equals(e.Key, StringComparison.OrdinalIgnoreCase));

				if (contentFile == null)
					return null;

				using (Stream zipEntryStream = contentFile.OpenEntryStream())
				{
					(string contentType, bool hasOleObject) = AnalyzeContentTypeXml(zipEntryStream, target);

					if (contentType == null)
						return null;

					// Only when the content-types file declares no OLE part are the document's XML
					// parts searched.
					if (!hasOleObject)
						hasOleObject = HasTargetDocumentOleObject(zipFile, target);

					return GetContentTypeOrNull(contentType, hasOleObject);
				}
			}
		}

		/// <summary>
		/// Checks the main part for a VML o:OLEObject, then every worksheet for oleObject and every
		/// slide and slide master for oleObj, returning at the first hit.
		/// </summary>
		private static bool HasTargetDocumentOleObject(PackagePartCollection packageParts, PackagePart mainPackagePart)
		{
			// A binary macro-enabled workbook's main part is not XML, so it is not parsed for the
			// VML element.
			if (mainPackagePart.ContentType != "application/vnd.ms-excel.sheet.binary.macroEnabled.main")
			{
				using (Stream zipEntryStream = mainPackagePart.GetStream())
				{
					if (HasElement(zipEntryStream, "o", "urn:schemas-microsoft-com:office:office", "OLEObject"))
						return true;
				}
			}

			foreach (PackagePart worksheet in packageParts.Where(x =>
				         string.Equals(x.ContentType,
					         "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml",
					         StringComparison.OrdinalIgnoreCase)))
			{
				using (Stream zipEntryStream = worksheet.GetStream())
				{
					if (HasElement(zipEntryStream, "s", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "oleObject"))
						return true;
				}
			}

			foreach (PackagePart worksheet in packageParts.Where(x =>
				         string.Equals(x.ContentType,
					         "application/vnd.openxmlformats-officedocument.presentationml.slide+xml",
					         StringComparison.OrdinalIgnoreCase)))
			{
				using (Stream zipEntryStream = worksheet.GetStream())
				{
					if (HasElement(zipEntryStream, "p", "http://schemas.openxmlformats.org/presentationml/2006/main",
						    "oleObj"))
						return true;
				}
			}

			foreach (PackagePart worksheet in packageParts.Where(x =>
				         string.Equals(x.ContentType, "application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml",
					         StringComparison.OrdinalIgnoreCase)))
			{
				using (Stream zipEntryStream = worksheet.GetStream())
				{
					if (HasElement(zipEntryStream, "p", "http://schemas.openxmlformats.org/presentationml/2006/main", "oleObj"))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Same search driven by ZIP keys: the main part first, then the parts its own
		/// relationships file lists as worksheets, slides or slide masters.
		/// </summary>
		private static bool HasTargetDocumentOleObject(ZipArchive zipFile, string target)
		{
			ZipArchiveEntry? worksheet =
				zipFile.Entries.FirstOrDefault(x => string.Equals(x.Key, target, StringComparison.OrdinalIgnoreCase));

			if (worksheet != null)
			{
				using (Stream zipEntryStream = worksheet.OpenEntryStream())
				{
					if (HasElement(zipEntryStream, "o", "urn:schemas-microsoft-com:office:office", "OLEObject"))
						return true;
				}

				// For "xl/workbook.xml" this gives "xl/_rels/workbook.xml.rels" and a base path of
				// "xl/".
				string relations = GetRelationsFile(target);
				string targetPath = GetPath(target);

				ZipArchiveEntry? relationsFile =
					zipFile.Entries.FirstOrDefault(x => string.Equals(x.Key, relations, StringComparison.OrdinalIgnoreCase));

				if (relationsFile != null)
				{
					using (Stream relationStream = relationsFile.OpenEntryStream())
					{
						// Relationship targets are relative to the main part's folder, so
						// "worksheets/sheet1.xml" resolves to "xl/worksheets/sheet1.xml";
						// unresolved targets are dropped.
						foreach (ZipArchiveEntry worksheetPart in GetTargetTypeFromRelations(relationStream,
							         "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet")
						         .ToList()
						         .Select(x =>
							         zipFile.Entries.FirstOrDefault(y => string.Equals(y.Key, targetPath + x, StringComparison.OrdinalIgnoreCase)))
						         .Where(x => x != null))
						{
							using (Stream workSheetStream = worksheetPart.OpenEntryStream())
							{
								if (HasElement(workSheetStream, "s", "http://schemas.openxmlformats.org/spreadsheetml/2006/main",
									    "oleObject"))
									return true;
							}
						}
					}

					// Each pass opens a fresh entry stream, since the previous one was read to its
					// end and disposed.
					using (Stream relationStream = relationsFile.OpenEntryStream())
					{
						foreach (ZipArchiveEntry slide in GetTargetTypeFromRelations(relationStream,
								"http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide")
							.ToList()
							.Select(x =>
								zipFile.Entries.FirstOrDefault(y => string.Equals(y.Key, targetPath + x, StringComparison.OrdinalIgnoreCase)))
							.Where(x => x != null))
						{
							using (Stream slideStream = slide.OpenEntryStream())
							{
								if (HasElement(slideStream, "p", "http://schemas.openxmlformats.org/presentationml/2006/main", "oleObj"))
									return true;
							}
						}
					}

					using (Stream relationStream = relationsFile.OpenEntryStream())
					{
						foreach (ZipArchiveEntry layout in GetTargetTypeFromRelations(relationStream,
							         "http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideMaster")
						         .ToList()
						         .Select(x =>
							         zipFile.Entries.FirstOrDefault(y => string.Equals(y.Key, targetPath + x, StringComparison.OrdinalIgnoreCase)))
						         .Where(x => x != null))
						{
							using (Stream layoutStream = layout.OpenEntryStream())
							{
								if (HasElement(layoutStream, "p", "http://schemas.openxmlformats.org/presentationml/2006/main", "oleObj"))
									return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Streams the XML and matches the qualified element name, ignoring case, either bare or
		/// with the given prefix, so "s:oleObject" or "oleObject" both match. Malformed XML counts
		/// as not found.
		/// </summary>
		private static bool HasElement(Stream xmlStream, string nsPrefix, string nsUri, string elementName)
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(xmlStream, XmlReaderSettingsPresets.NoExternalResolving))
				{
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							// return true if the element has been found
							if (reader.Name.Equals(elementName, StringComparison.OrdinalIgnoreCase) ||
							    reader.Name.Equals(nsPrefix + ":" + elementName, StringComparison.OrdinalIgnoreCase))
								return true;
						}
					}

					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static string GetPath(string target)
		{
			// A backslash anywhere decides the separator; otherwise '/' is used.
			char separator = target.Contains('\\') ? '\\' : '/';
			string result = string.Empty;

			string[] parts = target.Split(separator);

			// Keeps every segment but the last, each followed by the separator: "xl/workbook.xml"
			// gives "xl/", and a bare "workbook.xml" gives an empty string.
			for (int i = 0; i < parts.Length - 1; i++)
				result = result + parts[i] + separator.ToString();

			return result;
		}

		private static string GetRelationsFile(string target)
		{
			char separator = target.Contains('\\') ? '\\' : '/';
			string result = string.Empty;

			string[] parts = target.Split(separator);

			// Rebuilds the path and puts the file name under a _rels folder with a .rels suffix.
			// For example, "word/document.xml" becomes "word/_rels/document.xml.rels", and
			// "document.xml" becomes "_rels/document.xml.rels".
			for (int i = 0; i < parts.Length; i++)
			{
				if (!string.IsNullOrEmpty(result))
					result += separator.ToString();

				if (i == parts.Length - 1)
					result += $"_rels{separator}{parts[i]}.rels";
				else
					result += parts[i];
			}

			return result;
		}

		/// <summary>
		/// Types outside the main-part list yield null. A null OLE flag counts as false, and
		/// without OLE objects the content type is returned unchanged.
		/// </summary>
		private static string? GetContentTypeOrNull(string contentType, bool? hasOleObject)
		{
			if (OfficeDocumentContentTypes.OfficeOpenXmlMainPartContentTypes.Contains(contentType))
			{
				if (!(hasOleObject ?? false))
					return contentType;

				// Only the Word, Excel and PowerPoint document types have an OLE variant; other
				// main types are returned as they are.
				switch (contentType)
				{
					case "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml":
						return "application/vnd.ms-word.document.oleObject.main+xml";
					case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml":
						return "application/vnd.ms-excel.sheet.oleObject.main+xml";
					case "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml":
						return "application/vnd.ms-powerpoint.presentation.oleObject.main+xml";
					default:
						return contentType;
				}
			}

			return null;
		}

		/// <summary>
		/// Lazy iterator: the stream is parsed only on first enumeration, so the caller must
		/// enumerate before disposing it. It yields the Target of every Relationship, grouped in
		/// the order of the given types.
		/// </summary>
		private static IEnumerable<string> GetTargetTypeFromRelations(Stream relationsStream, params string[] types)
		{
			XPathDocument xPathDocument = new XPathDocument(relationsStream);
			XPathNavigator navigator = xPathDocument.CreateNavigator();
			XmlNamespaceManager nsManager = new XmlNamespaceManager(navigator.NameTable);
			nsManager.AddNamespace("r", "http://schemas.openxmlformats.org/package/2006/relationships");

			foreach (string type in types)
			{
				XPathNodeIterator iter = navigator.Select(
					$"r:Relationships/r:Relationship[@Type='{type}']/@Target", nsManager);

				while (iter.MoveNext())
				{
					yield return iter.Current!.Value;
				}
			}
		}

		private static (string contentType, bool hasOleObject) AnalyzeContentTypeXml(Stream contentFileStream,
			string target)
		{
			XPathDocument contentTypes = new XPathDocument(contentFileStream);
			XPathNavigator navigator = contentTypes.CreateNavigator();

			XmlNamespaceManager nsManager = new XmlNamespaceManager(navigator.NameTable);
			nsManager.AddNamespace("t", "http://schemas.openxmlformats.org/package/2006/content-types");

			// An Override entry is looked for first, then a Default extension entry; either marks
			// the package as holding OLE objects.
			XPathNavigator? oleDefault = navigator.SelectSingleNode(
				                             "t:Types/t:Override[@ContentType='application/vnd.openxmlformats-officedocument.oleObject']",
				                             nsManager) ??
			                             navigator.SelectSingleNode(
				                             "t:Types/t:Default[@ContentType='application/vnd.openxmlformats-officedocument.oleObject']",
				                             nsManager);

			// The Override lookup prefixes the target with '/', which the target was read without.
			return (
				contentType: navigator
					.SelectSingleNode($"t:Types/t:Override[@PartName='/{target}']/@ContentType", nsManager)?.Value,
				hasOleObject: oleDefault != null);
		}

		/// <summary>
		/// Absolute URIs and relative ones already starting with '/' are kept; "word/document.xml"
		/// becomes "/word/document.xml".
		/// </summary>
		private static Uri NormalizeUrl(Uri url) =>
			url.IsAbsoluteUri ? url : !url.ToString().StartsWith("/", StringComparison.Ordinal) ? new Uri("/" + url, UriKind.Relative) : url;
	}
}
