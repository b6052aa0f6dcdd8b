using System.Collections.Generic;
using Brarebex.Net;

namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// A value together with the <see cref="EmailAddress"/> instances it belongs to.
    /// </summary>
    /// <typeparam name="T">The type of the associated value.</typeparam>
    public interface IAssociated<out T>
    {
        /// <summary>
        /// Gets the associated addresses; never null.
        /// </summary>
        IEnumerable<EmailAddress> Addresses { get; }

        /// <summary>
        /// Gets the associated value.
        /// </summary>
        T Value { get; }
    }
}
