using System;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The scan server answered with an error status.
/// </summary>
public class BitdefenderServerException : Exception
{
    public BitdefenderServerException(int errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public int ErrorCode { get; }
}
