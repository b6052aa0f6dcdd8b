using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Brarebex.Configuration.Serialization
{
    /// <summary>
    /// Converts a <see cref="SerializableConfigurationElement"/> to the XML it has in a configuration
    /// file and back.
    /// </summary>
    public static class ConfigurationElementXml
    {
        /// <summary>
        /// Gives the element as XML under its <see cref="SerializableConfigurationElement.ConfigurationElementName"/>.
        /// </summary>
        public static string Write(SerializableConfigurationElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                element.WriteTo(writer);

            return text.ToString();
        }

        /// <summary>
        /// Reads the values of <paramref name="xml"/> into <paramref name="element"/>.
        /// </summary>
        public static void Read(SerializableConfigurationElement element, string xml)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                element.ReadFrom(reader);
            }
        }
    }
}
