namespace Brarebex.EvdaDor.CyrenSandbox;

/// <summary>
/// Status codes returned by Cyren. From https://api.cyren.com/sandbox/2.0.0/docs#status-code
/// </summary>
public enum CyrenSandboxStatusCode
{
    /// <summary>
    /// The current status code is undefined. Not defined in Cyren documentation.
    /// </summary>
    None,

    /// <summary>
    /// Please resubmit your request (HTTP error code 500)
    /// </summary>
    SystemError = 112,

    /// <summary>
    /// The file was uploaded to the sandbox. Awaiting detection.
    /// </summary>
    FileWasUploaded = 141,

    /// <summary>
    /// The file has already been uploaded to the sandbox but has not finished processing yet.
    /// </summary>
    FileIsBeingProcessed = 142,
    
    /// <summary>
    /// The file could not be uploaded because of a mistake in the application logic.
    /// </summary>
    ApplicationError = 143,

    /// <summary>
    /// The file is too large to be uploaded (HTTP error code 413).
    /// </summary>
    RequestEntityTooLarge = -1,
}
