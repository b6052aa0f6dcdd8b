/*
 * Maps each LineEndingType value to its line-ending string: CRLF for Windows and LF for
 * NonWindows.
 */
using System.ComponentModel;

namespace Brarebex.Text
{
    public static class LineEndingTypeExtension
    {
        private const string WindowsNewLine = "\r\n";

        private const string NonWindowsNewLine = "\n";

        public static string GetLineEnding(this LineEndingType type)
        {
            switch (type)
            {
                case LineEndingType.Windows:
                    return WindowsNewLine;

                case LineEndingType.NonWindows:
                    return NonWindowsNewLine;

                default:
                    // Any other value, such as an integer cast to the enum without a name, throws
                    // and reports the offending number.
                    throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(LineEndingType));
            }
        }
    }
}
