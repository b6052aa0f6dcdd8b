using System.Xml.Linq;

namespace Brarebex.EvdaDor.Common.ReportModel
{
    /// <summary>
    /// Reads the child elements of the gateway's inspection report.
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// The value of the child element <paramref name="name"/>; false when it is missing or no boolean.
        /// </summary>
        public static bool GetBooleanOrFalse(this XElement element, string name)
        {
            return bool.TryParse(element.Element(name)?.Value.Trim(), out bool value) && value;
        }

        /// <summary>
        /// The text of the child element <paramref name="name"/>; empty when it is missing.
        /// </summary>
        public static string GetTextOrEmpty(this XElement element, string name)
        {
            return element.Element(name)?.Value ?? string.Empty;
        }
    }
}
