using System;
using System.Runtime.Serialization;
using System.Xml;
using Brarebex.Configuration.Serialization;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A configuration element that writes itself under its own XML element name
    /// (<see cref="ConfigurationElementName"/>), so that a <see cref="DynamicConfigurationElementCollection{TElement, TKey}"/>
    /// can hold elements of several types and read each back as its type. It serializes as that XML.
    /// </summary>
    [Serializable]
    public abstract class SerializableConfigurationElement : ExportableConfigurationElement, ISerializable
    {
        private const string XmlValueName = "xml";

        protected SerializableConfigurationElement()
        {
        }

        /// <summary>
        /// Restores the element from the XML that <see cref="GetObjectData"/> stored.
        /// </summary>
        protected SerializableConfigurationElement(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            ConfigurationElementXml.Read(this, info.GetString(XmlValueName));
        }

        /// <summary>
        /// Gets the name of the XML element this element is written under.
        /// </summary>
        public abstract string ConfigurationElementName { get; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            info.AddValue(XmlValueName, ConfigurationElementXml.Write(this));
        }

        /// <summary>
        /// Writes the element under <see cref="ConfigurationElementName"/>, whatever name the parent asks for.
        /// </summary>
        protected override bool SerializeToXmlElement(XmlWriter writer, string elementName)
        {
            return base.SerializeToXmlElement(writer, ConfigurationElementName);
        }

        internal bool WriteTo(XmlWriter writer)
        {
            return SerializeToXmlElement(writer, ConfigurationElementName);
        }

        internal void ReadFrom(XmlReader reader)
        {
            DeserializeElement(reader, false);
        }
    }
}
