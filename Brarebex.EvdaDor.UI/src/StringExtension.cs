/*
 * String helpers: a printable-ASCII check, a join that can put a different separator before the
 * last item, and a replace that takes a StringComparison. The join materializes its input once
 * through MaterializeIfRequired, so the count and the loop walk the same items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Brarebex.EvdaDor.UI.Common;

namespace Brarebex.EvdaDor.UI
{
    public static class StringExtension
    {
        /// <summary>
        /// True when every char is in 32..126, space through tilde; an empty sequence counts as
        /// printable.
        /// </summary>
        public static bool IsPrintableAscii(this IEnumerable<char> text)
        {
            return !text.Any(entry => entry < 32 || entry > 126);
        }

        [Localizable(false)]
        public static string Join(
            this IEnumerable<string> items,
            string separator = "",
            string separatorForLastItem = null)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            IReadOnlyCollection<string> itemsAsList = items.MaterializeIfRequired();

            if (itemsAsList.Count == 0)
            {
                return string.Empty;
            }

            if (itemsAsList.Count == 1)
            {
                return itemsAsList.First() ?? string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            int i = 0;
            foreach (string item in itemsAsList)
            {
                sb.Append(item);
                if (i < itemsAsList.Count - 1)
                {
                    // With items a, b, c, separator ", " and last separator " and ", index 0 gets
                    // ", " and index 1 gets " and ", giving "a, b and c"; a null last separator
                    // falls back to separator.
                    sb.Append((i < itemsAsList.Count - 2 ? separator : separatorForLastItem) ?? separator);
                }
                i++;
            }

            return sb.ToString();
        }

        public static string Replace(this string input, string pattern, string replacement, StringComparison comparisonType)
        {
            if (input == null)
            {
                return null;
            }
            
            if (string.IsNullOrEmpty(pattern))
            {
                return input;
            }

            // Matches are copied over left to right and the search resumes after the matched text,
            // so inserted replacements are never searched again. Null input yields null and an
            // empty pattern returns input unchanged.
            int prev = 0, pl = pattern.Length;
            int cur = input.IndexOf(pattern, comparisonType);

            StringBuilder sb = new StringBuilder(Math.Min(4096, input.Length));
            
            while (cur >= 0)
            {
                sb.Append(input, prev, cur - prev);
                sb.Append(replacement);
                prev = cur + pl;
                cur = input.IndexOf(pattern, prev, comparisonType);
            }
            
            sb.Append(input, prev, input.Length - prev);
            return sb.ToString();
        }
    }
}
