/*
 * True for ASCII digits and for hex letters a to f in either case.
 */
namespace Brarebex;

public static class CharExtension
{
    public static bool IsHexDigit(this char c)
    {
        return c is >= '0' and <= '9' || c is >= 'a' and <= 'f' || c is >= 'A' and <= 'F';
    }
}
