using System.Xml;

namespace Brarebex.EvdaDor.Mime.Detection.External
{
	internal static class XmlReaderSettingsPresets
	{
		/// <summary>
		/// Resolves no external entity or DTD.
		/// </summary>
		public static XmlReaderSettings NoExternalResolving => new XmlReaderSettings { XmlResolver = null };
	}
}
