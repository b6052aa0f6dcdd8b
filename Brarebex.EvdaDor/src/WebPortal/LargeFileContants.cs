using System;
using System.Data.SqlTypes;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// Supports constant value for data field expressions.
    /// </summary>
    public static class LargeFileContants
    {
        /// <summary>
        /// Gets the flagging value for files whose malware scan is pending and the file content may not be exposed.
        /// </summary>
        public static DateTime MalwareScanPending { get; } = SqlDateTime.MinValue.Value;
    }
}
