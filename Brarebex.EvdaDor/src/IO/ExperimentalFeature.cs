using System;

namespace Brarebex.EvdaDor.IO
{
    /// <summary>
    /// Switches for diagnostic features that are off unless the environment variable
    /// EVDADOR_EXPERIMENTAL_{name} is set to "1" or "true".
    /// </summary>
    public static class ExperimentalFeature
    {
        public static bool IsEnabled(string name)
        {
            var value = Environment.GetEnvironmentVariable("EVDADOR_EXPERIMENTAL_" + name);

            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
