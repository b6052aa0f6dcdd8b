using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// A record of a mail encrypted for the given recipients.
    /// </summary>
    public interface IRecipientEncryption
    {
        IEnumerable<EmailAddress> Recipients { get; }
    }
}
