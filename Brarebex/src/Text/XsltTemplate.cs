using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Brarebex.Text
{
   /// <summary>
   /// Represents an XSLT transformation.
   /// </summary>
   [Serializable]
   public sealed class XsltTemplate : IXmlSerializable
   {
      /// <summary>
      /// Gets the content of the XML document as <see cref="XDocument"/>.
      /// </summary>
      public XDocument Content { get; private set; }

      private XslCompiledTransform _Xslt;

      /// <inheritdoc/>
      public XmlSchema GetSchema()
      {
         // Returning null follows the IXmlSerializable convention.
         return null;
      }

      /// <inheritdoc/>
      public void ReadXml(XmlReader reader)
      {
         var content = XDocument.Load(reader);

         // Debugging is disabled. The stylesheet is compiled once on load and reused for every
         // Transform call.
         _Xslt = new XslCompiledTransform(false);
         // XsltSettings(false, false) disables the document() function and embedded scripts. The
         // null resolver means imports and includes cannot be resolved.
         _Xslt.Load(content.CreateReader(), new XsltSettings(false, false), null);
         // Content is assigned only after compilation succeeds. A stylesheet that fails to compile
         // leaves the previous state unchanged.
         Content = content;
      }

      /// <inheritdoc />
      public void WriteXml(XmlWriter writer)
      {
         // Do nothing
      }

      /// <summary>
      /// This method transforms the <paramref name="input"/> with this XSLT template.
      /// </summary>
      /// <param name="input">The input document.</param>
      /// <param name="output">The output writer.</param>
      /// <param name="extensions">Extension object that extends the XSLT object capabilities.</param>
      public void Transform(XmlReader input, XmlWriter output, params IXmlTransformExtension[] extensions)
      {
         // The list may be empty, but not null. Each extension is registered under its own
         // namespace, so two extensions with the same namespace make AddExtensionObject throw.
         if (extensions == null) throw new ArgumentNullException(nameof(extensions));

         var args = new XsltArgumentList();

         foreach (var extension in extensions)
         {
            args.AddExtensionObject(extension.Namespace, extension);
         }

         // Calling Transform before ReadXml throws NullReferenceException, because _Xslt is not
         // yet set.
         _Xslt.Transform(input, args, output);
      }
   }
}
