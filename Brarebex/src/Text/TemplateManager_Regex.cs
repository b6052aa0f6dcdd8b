/*
 * Defines the patterns TemplateManager uses to find placeholders, IF/ELSE blocks and FOREACH
 * blocks.
 */
using System.Text.RegularExpressions;

namespace Brarebex.Text
{
   /// <summary>
   /// Provides a template for string template formatting.
   /// </summary>
   public static partial class TemplateManager
   {
      /// <summary>
      /// Matches {name} or {name:format}; a format cannot contain '}'.
      /// </summary>
      private static readonly Regex _PlaceHolderFinder = new Regex("\\{(?<value>.*?)(\\:(?<formatstring>.*?))?\\}", RegexOptions.Compiled);
      /// <summary>
      /// Markers need CRLF around them; the variable may list comma-separated names.
      /// </summary>
      private static readonly Regex _IfElseFinder =     new Regex(@"\[IF\s(?<variable>(\w|,\s?)+)\]\r\n(?<trueContent>.*?)(\r\n\[ELSE\]\r\n(?<falseContent>.*?))?\r\n\[ENDIF\]", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
      /// <summary>
      /// Lazy content means a loop ends at the first ENDFOREACH.
      /// </summary>
      private static readonly Regex _ForeachFinder =    new Regex(@"\[FOREACH\s(?<itemName>\w+)\sIN\s(?<collectionName>\w+)]\r\n(?<content>.*?)\r\n\[ENDFOREACH]", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
   }
}
