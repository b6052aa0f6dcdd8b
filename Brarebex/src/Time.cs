namespace Brarebex;

using System;

/// <summary>
/// The clock the product reads.
/// </summary>
public static class Time
{
    public static DateTime Now()
    {
        return DateTime.Now;
    }

    public static DateTime UtcNow()
    {
        return DateTime.UtcNow;
    }
}
