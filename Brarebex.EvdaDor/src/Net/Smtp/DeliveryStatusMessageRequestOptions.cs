using System;

namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// The conditions under which a delivery status notification is requested (the NOTIFY parameter of RFC 3461).
    /// </summary>
    [Flags]
    public enum DeliveryStatusMessageRequestOptions
    {
        None = 0,
        Never = 1,
        Success = 2,
        Failure = 4,
        Delay = 8
    }
}
