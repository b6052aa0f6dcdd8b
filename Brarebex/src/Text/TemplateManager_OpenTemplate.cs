using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Brarebex.Text
{
   public static partial class TemplateManager
   {
      /// <summary>
      /// Opens a XML serialized template file.
      /// </summary>
      /// <typeparam name="T">The <see cref="T:System.Type"/> of the <see cref="T:System.Object"/> that is instatiated from the typename contained in the XML file.</typeparam>
      /// <param name="file">The path of the template file.</param>
      /// <returns>The instance of the object from the type defined in the template file.</returns>
      /// <exception cref="T:TemplateNotFoundException">Thrown if the path does not exists.</exception>
      public static T OpenTemplate<T>(string file) where T : new()
      {
         // A missing file is reported as TemplateNotFoundException, which carries the path.
         if (!File.Exists(file)) throw new TemplateNotFoundException(file, "The template file " + file + " could not be found.");

         using (Stream input = File.OpenRead(file))
         {
            // Types implementing IXmlSerializable read themselves from the raw XML, such as
            // XsltTemplate. They need the new() constraint to be instantiated first. All other
            // types go through XmlSerializer.
            if (typeof(IXmlSerializable).IsAssignableFrom(typeof(T)))
            {
               var template = new T();
               var reader = XmlReader.Create(input);
               ((IXmlSerializable)template).ReadXml(reader);
               return template;
            }

            var serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(input);
         }
      }
   }
}
