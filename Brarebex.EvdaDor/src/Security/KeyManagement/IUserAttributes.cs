/*
 * Read-only identity attributes of a user: username, names, title, organization and location
 * fields, plus all mail addresses and a primary one.
 */
using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Attributes for certificates that identify the user.
    /// </summary>
    public interface IUserAttributes
    {
        string Username { get; }

        string DisplayName { get; }

        string Title { get; }

        string GivenName { get; }

        string Surname { get; }

        string StateOrProvince { get; }

        string Locality { get; }

        string OrganizationName { get; }

        string OrganizationalUnitName { get; }

        IEnumerable<EmailAddress> MailAddresses { get; }

        /// <summary>
        /// The primary address is exposed separately from the MailAddresses sequence.
        /// </summary>
        EmailAddress PrimaryMailAddress { get; }
    }
}
