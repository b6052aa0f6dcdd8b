using System;

namespace Brarebex.EvdaDor.Mime.Detection.External
{
	/// <summary>
	/// Direct reads the zip entries; Classic opens the package with System.IO.Packaging.
	/// </summary>
	[Flags]
	internal enum OfficeOpenXmlDocumentDetectionMethod
	{
		Direct = 1,
		Classic = 2
	}
}
