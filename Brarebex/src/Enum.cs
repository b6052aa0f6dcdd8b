namespace Brarebex;

using System;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// Typed access to the System.Enum helpers.
/// </summary>
public static class Enum<T>
    where T : struct, Enum
{
    public static bool IsDefined(T value)
    {
        return Enum.IsDefined(typeof(T), value);
    }

    /// <summary>
    /// Throws InvalidEnumArgumentException for a value that T does not define; with
    /// allowCombinations a value made only of defined flags passes too.
    /// </summary>
    public static void EnsureValueIsDefined(T value, bool allowCombinations)
    {
        if (IsDefined(value)) { return; }

        if (allowCombinations)
        {
            var definedBits = Enum.GetValues(typeof(T)).Cast<object>().Aggregate(0L, (bits, v) => bits | Convert.ToInt64(v));
            if ((Convert.ToInt64(value) & ~definedBits) == 0) { return; }
        }

        throw new InvalidEnumArgumentException($"The value {value} is not defined by {typeof(T).Name}.");
    }

    public static T Parse(string value, bool ignoreCase = false)
    {
        return (T)Enum.Parse(typeof(T), value, ignoreCase);
    }

    public static bool TryParse(string value, out T result, bool ignoreCase = false)
    {
        return Enum.TryParse(value, ignoreCase, out result);
    }
}
