using System;

namespace Brarebex.EvdaDor.CyrenSandbox.Exception;
/// <summary>
/// Exception that is thrown when an error occurs while checking if a hash is known to the sandbox.
/// </summary>
public class CyrenSandboxCheckKnownFileException : System.Exception
{
    /// <summary>
    /// The server response that could not be processed.
    /// </summary>
    public string ServerResponse { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckKnownFileException"/> class.
    /// </summary>
    /// <param name="message">Message that describes the error.</param>
    /// <param name="serverResponse">The server response that could not be processed.</param>
    public CyrenSandboxCheckKnownFileException(string message, string serverResponse)
        : base(message)
    {
        // A null response becomes the empty string, so ServerResponse is never null.
        ServerResponse = serverResponse ?? string.Empty;
    }
}
