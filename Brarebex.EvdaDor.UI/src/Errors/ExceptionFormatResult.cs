using System.Collections.Generic;

namespace Brarebex.EvdaDor.UI.Errors
{
    /// <summary>
    /// Result of the formatting of an exception. Depends on the type and the environment
    /// </summary>
    /// <param name="FriendlyErrorMessage">The main message of the exception</param>
    /// <param name="Details">Sorted set of details that are displayed in different ways dending on the vieverer</param>
    /// <param name="FormattedException">Detailed exception message - Only shown for Advanced errors or in debug</param>
    public record struct ExceptionFormatResult(
        string? FriendlyErrorMessage,
        IEnumerable<(string key, string value)>? Details,
        string? FormattedException);
}
