// Replacement for the outside InfiniTec helper library: string and StringBuilder helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace InfiniTec
{
    public static class StringExtension
    {
        /// <summary>
        /// Matches the whole text against a pattern where "*" stands for any run of characters and
        /// "?" for one character, ignoring case; e.g. "mail.example.com" matches "*.example.com".
        /// </summary>
        public static bool MatchesWildcardPattern(this string text, string pattern)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (pattern == null) throw new ArgumentNullException(nameof(pattern));

            var expression = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";

            return Regex.IsMatch(text, expression, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
        }

        public static string Join(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }

        public static StringBuilder AppendLineFormat(this StringBuilder builder, string format, params object[] args)
        {
            return builder.AppendFormat(CultureInfo.CurrentCulture, format, args).AppendLine();
        }
    }
}
