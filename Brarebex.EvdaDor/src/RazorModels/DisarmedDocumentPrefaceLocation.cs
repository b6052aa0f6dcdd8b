namespace Brarebex.EvdaDor.RazorModels
{
    /// <summary>
    /// Defines the options that determine the position of the explanation text for the disarmed original document
    /// When no explanation is used, the position might defined for when the information is just to be appended to the HTML of the recipient
    /// </summary>
    public enum DisarmedDocumentPrefaceLocation
    {
        /// <summary>
        /// Do not show any information text about the disarmed document
        /// </summary>
        None,

        /// <summary>
        /// Show information about the disarmed document
        /// </summary>
        DisarmedDocument,

        /// <summary>
        /// Show information about the disarmed document and an explanation that the recipient could ignore the warning
        /// </summary>
        Standalone
    }
}
