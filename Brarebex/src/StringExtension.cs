namespace Brarebex;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public static class StringExtension
{
    private static readonly char[] _InvalidPathCharacters = Path.GetInvalidPathChars();

    public static bool IsNullOrEmpty(this string text)
    {
        return string.IsNullOrEmpty(text);
    }

    public static bool IsNotNullOrEmpty(this string text)
    {
        return !string.IsNullOrEmpty(text);
    }

    public static bool IsNullOrWhiteSpace(this string text)
    {
        return string.IsNullOrWhiteSpace(text);
    }

    public static bool IsNotNullOrWhiteSpace(this string text)
    {
        return !string.IsNullOrWhiteSpace(text);
    }

    /// <summary>
    /// Joins the texts separated by commas.
    /// </summary>
    public static string Join(this IEnumerable<string> texts)
    {
        return string.Join(",", texts);
    }

    /// <summary>
    /// An empty text becomes null, so "?? fallback" applies to it too.
    /// </summary>
    public static string NullForEmpty(this string text)
    {
        return string.IsNullOrEmpty(text) ? null : text;
    }

    /// <summary>
    /// Removes every character that a path must not hold, so that Path.GetFileName and
    /// Path.GetExtension take the result on .NET Framework too; null stays null.
    /// </summary>
    public static string CleanseFilename(this string filename)
    {
        if (filename == null) { return null; }

        var result = new StringBuilder(filename.Length);
        foreach (var c in filename.Where(c => Array.IndexOf(_InvalidPathCharacters, c) < 0)) { result.Append(c); }

        return result.ToString();
    }

    /// <summary>
    /// True when every character lies between space (32) and '~' (126).
    /// </summary>
    public static bool IsPrintableAscii(this string text)
    {
        return text.All(c => c >= 32 && c <= 126);
    }

    public static bool Contains(this string text, string value, StringComparison comparisonType)
    {
        return text.IndexOf(value, comparisonType) >= 0;
    }
}
