using System;

namespace Brarebex.EvdaDor.Mime
{
    /// <summary>
    /// Add optional features for mime detection
    /// </summary>
    [Flags]
    public enum MimeDetectionFeatures
    {
        /// <summary>
        /// No features selected
        /// </summary>
        None = 0,

        /// <summary>
        /// Detect mime type
        /// </summary>
        MimeType = 1,

        /// <summary>
        /// Analyse archive contents
        /// </summary>
        Archive = 2,

        /// <summary>
        /// Analyse archive contents and mime type
        /// </summary>
        All = MimeType | Archive
    }
}
