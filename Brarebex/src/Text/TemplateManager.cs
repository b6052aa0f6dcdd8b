using System.Collections;
using System.Linq;
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Brarebex.Text
{
   /// <summary>
   /// Provides template processing features.
   /// </summary>
   public static partial class TemplateManager
   {
      /// <summary>
      /// Replaces all known marker in the <paramref name="template"/> with resolved values..
      /// </summary>
      /// <param name="template">Template to be processed.</param>
      /// <param name="replacements">The replacements.</param>
      /// <param name="performHtmlEncodingIfRequired">When set to <see langword="true"/> e.g. objects containing a "+" sign are HTML encoded in the output.</param>
      public static string ProcessTemplate(string template, ReplacementCollection replacements, bool performHtmlEncodingIfRequired = true)
      {
         if (template.IsNullOrEmpty()) return template;

         // Line breaks are normalized to CRLF because the IF and FOREACH patterns require "\r\n"
         // around their markers.
         string result = template.Replace("\r\n", "\n").Replace("\n", "\r\n");

         // FOREACH blocks are expanded before IF blocks and plain placeholders. Placeholders in a
         // loop body are resolved only against the loop item, so outer variables inside a loop are
         // replaced with "(null)".
         // Each expanded loop is held back behind a unique token and put in only after the other
         // passes, so the rendered loop items are not parsed again.
         var loopOutputs = new Dictionary<string, string>();
         result = _ForeachFinder.Replace(result, match =>
         {
            string token = Guid.NewGuid().ToString("N");
            loopOutputs[token] = ForeachResolver(match, replacements, performHtmlEncodingIfRequired);
            return token;
         });
         // IF blocks are resolved before placeholders. Placeholders in the chosen branch are then
         // filled by the final pass.
         result = _IfElseFinder.Replace(result, match => IfElseResolver(match, replacements));

         result = ReplacePlaceholder(result, replacements, performHtmlEncodingIfRequired);

         foreach (var loopOutput in loopOutputs) result = result.Replace(loopOutput.Key, loopOutput.Value);

         return result;
      }

      /// <summary>
      /// Replaces all known <see cref="Placeholder"/>s in <paramref name="text"/> with resolved values from <paramref name="replacements"/>.
      /// </summary>
      /// <param name="text">Text to be processed.</param>
      /// <param name="replacements">The replacements.</param>
      /// <param name="performHtmlEncodingIfRequired">When set to <see langword="true"/> e.g. objects containing a "+" sign are HTML encoded in the output.</param>
      private static string ReplacePlaceholder(string text, ReplacementCollection replacements, bool performHtmlEncodingIfRequired)
      {
         return _PlaceHolderFinder.Replace(text, match => PlaceHolderResolver(match, replacements, performHtmlEncodingIfRequired));
      }

      /// <summary>
      /// Takes a comma-separated list of variables, which are ANDed. The first false or null
      /// variable selects the ELSE content, or empty text if there is no ELSE. A non-boolean,
      /// non-null value counts as true.
      /// </summary>
      private static string IfElseResolver(Match match, ReplacementCollection replacements)
      {
         string value = match.Groups["variable"].Value;

         foreach (string variableName in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()))
         {
            // An unknown variable is an error, not a false condition.
            if (!replacements.TryGetItem(variableName, out var replacement)) throw new InvalidOperationException("The variable " + value + " was not found in the replacement dictionary.");

            switch (replacement.Value)
            {
               case bool conditionIsTrue:
                  if (conditionIsTrue) continue;

                  return match.Groups["falseContent"].Success ? match.Groups["falseContent"].Value : string.Empty;

               case null:
                  return match.Groups["falseContent"].Success ? match.Groups["falseContent"].Value : string.Empty;
            }
         }

         return match.Groups["trueContent"].Success ? match.Groups["trueContent"].Value : string.Empty;
      }

      private static string ForeachResolver(Match match,ReplacementCollection replacements, bool performHtmlEncodingIfRequired)
      {
         string collectionName = match.Groups["collectionName"].Value;
         string itemName = match.Groups["itemName"].Value;
         string content = match.Groups["content"].Value;

         if (collectionName.IsNullOrEmpty()) throw new InvalidOperationException("collectionName not set in FOREACH statement.");
         if (collectionName.IsNullOrEmpty()) throw new InvalidOperationException("itemName not set in FOREACH statement.");
         if (collectionName.IsNullOrEmpty()) throw new InvalidOperationException("content not set in FOREACH statement.");
         if (!replacements.TryGetItem(collectionName, out var replacement)) throw new InvalidOperationException("The variable " + collectionName + " was not found in the replacement dictionary.");
         // A value that is not enumerable produces no output rather than an error. A string is
         // enumerable and would loop over its characters.
         if (!(replacement.Value is IEnumerable collection)) return string.Empty;
         
         StringBuilder result = new StringBuilder();

         foreach (object o in collection)
         {
            // Each item is rendered with a fresh collection holding only the item name. It
            // inherits the collection's HTML encoding flag. IF blocks in the body are resolved
            // against the outer replacements before the item is filled in.
            string itemContent = _IfElseFinder.Replace(content, m => IfElseResolver(m, replacements));
            result.Append(ReplacePlaceholder(itemContent, new ReplacementCollection { { itemName, o, replacement.IsHtmlEncodingRequired } }, performHtmlEncodingIfRequired));
         }

         return result.ToString();
      }

      /// <summary>
      /// Resolves "{name.Prop.Sub:format}". A missing variable or a null value renders as the
      /// literal "(null)".
      /// </summary>
      private static string PlaceHolderResolver(Match match, ReplacementCollection values, bool performHtmlEncodingIfRequired)
      {
         if (values == null) throw new ArgumentNullException(nameof(values));

         string value = match.Groups["value"].Value;
         string formatString = match.Groups["formatstring"].Value;
         
         SplitPropertyPath(value, out value, out string path);

         if (values.TryGetItem(value, out var replacement))
         {
            object resolvedValue = replacement.Value;
            
            if (path != null) resolvedValue = ResolvePropertyPath(resolvedValue, path);
            
            // A Func<string> is called here, so the value is computed lazily at render time.
            if (resolvedValue is Func<string> method) resolvedValue = method();

            if (resolvedValue == null) return "(null)";

            // The format string is applied only to IFormattable values, using the current UI
            // culture. Other values ignore it.
            string resolvedValueAsString = resolvedValue is IFormattable formattable && formatString.IsNotNullOrEmpty() ? formattable.ToString(formatString, CultureInfo.CurrentUICulture) : resolvedValue.ToString();

            // Encoding happens only when both the caller and the replacement ask for it.
            return performHtmlEncodingIfRequired && replacement.IsHtmlEncodingRequired ? WebUtility.HtmlEncode(resolvedValueAsString) : resolvedValueAsString;
         }

         return "(null)";
      }

      /// <summary>
      /// Splits at the first dot, so "a.b.c" becomes "a" and "b.c". With no dot, path is null.
      /// </summary>
      private static void SplitPropertyPath(string propertyPath, out string property, out string path)
      {
         var dotIndex = propertyPath.IndexOf('.');
         if (dotIndex != -1)
         {
            path = propertyPath.Substring(dotIndex + 1);
            property = propertyPath.Substring(0, dotIndex);
         }
         else
         {
            property = propertyPath;
            path = null;
         }
      }

      /// <summary>
      /// Walks public properties one segment at a time. A null value anywhere in the chain yields
      /// null.
      /// </summary>
      private static object ResolvePropertyPath(object value, string path)
      {
         SplitPropertyPath(path, out string property, out path);

         if (value == null) return null;

         // GetProperty returns null for an unknown name, so a misspelled segment throws
         // NullReferenceException here.
         value = value.GetType().GetProperty(property).GetValue(value, null);

         return path == null ? value : ResolvePropertyPath(value, path);
      }
   }
}
