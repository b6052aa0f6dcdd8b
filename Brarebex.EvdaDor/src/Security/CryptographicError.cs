/*
 * Cryptographic error codes as unsigned 32-bit values. Every non-zero code has the high bit set,
 * so it exceeds the int range.
 */
using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Needed because the uint underlying type is not CLS-compliant.
    /// </summary>
    [CLSCompliant(false)]
    public enum CryptographicError : uint
    {
        None = 0,
        IncorrectPassword = 0x80070056,
        InsufficientPermissions = 0x8009000F,
        InvalidHandle = 0x80070006,
        SmartCardMissing = 0x8010000C,
        SmartCardReaderMissing = 0x8010002E,
        KeysetNotFound = 0x80090016,
        InvalidSmartCardPin = 0x8010006B,
        PinNotSupported = 0x8009000A,
        PermissionDenied = 0x80090010,
        NotSupported = 0x80090029,
        NotFound = 0x80092009
    }
}
