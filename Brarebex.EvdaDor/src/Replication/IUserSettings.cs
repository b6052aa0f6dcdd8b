using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// The settings of a user that <see cref="UserAlignmentInfo"/> hashes.
    /// </summary>
    public interface IUserSettings
    {
        IEnumerable<EmailAddress> MailAddresses { get; }

        string OutboundContentFilterSet { get; }

        string InboundContentFilterSet { get; }

        IEnumerable<string> Groups { get; }

        IEnumerable<ICustomFieldValue> CustomFields { get; }
    }
}
