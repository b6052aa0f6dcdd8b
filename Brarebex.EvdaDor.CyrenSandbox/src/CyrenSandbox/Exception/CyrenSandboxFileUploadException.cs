namespace Brarebex.EvdaDor.CyrenSandbox.Exception;

/// <summary>
/// Exception that is thrown when a file upload to the Cyren sandbox failed.
/// </summary>
public class CyrenSandboxFileUploadException : System.Exception
{
    /// <summary>
    /// If the error is permanent and not worth retrying.
    /// </summary>
    public bool IsPermanentError { get; }

    /// <summary>
    /// Contains the server returned response code.
    /// </summary>
    public CyrenSandboxStatusCode StatusCode { get; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxFileUploadException"/> class.
    /// </summary>
    /// <param name="statusCode">The server returned response code.</param>
    /// <param name="isPermanent">If the error is permanent and not worth retrying.</param>
    /// <param name="message">Message that describes the error.</param>
    public CyrenSandboxFileUploadException(CyrenSandboxStatusCode statusCode, bool isPermanent, string message)
        : base(message)
    {
        // None is used for upload failures that carry no sandbox status code.
        StatusCode = statusCode;
        IsPermanentError = isPermanent;
    }

    /// <inheritdoc />
    public override string ToString()
        => (int)StatusCode > 0
            ? $"{(IsPermanentError ? "Permanent" : "Temporary")} error: {Message} (Status code {StatusCode})"
            : base.ToString();
}
