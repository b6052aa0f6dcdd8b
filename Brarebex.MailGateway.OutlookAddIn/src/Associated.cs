using System;
using System.Collections.Generic;
using System.Linq;
using InfiniTec.Collection.Generic;
using Brarebex.Collections.Generic;
using Brarebex.Net;

namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// Represents a primitive newtype for holding an EmailAddress with a corresponding value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Associated<T> : IAssociated<T>
    {
        /// <summary>
        /// Represents the assoziated <see cref="EmailAddress"/> instances.
        /// </summary>
        public IEnumerable<EmailAddress> Addresses { get; }

        /// <summary>
        /// Gets the assoziated value.
        /// </summary>
        /// <value>The assoziated value.</value>
        public T Value { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Associated{T}"/> class.
        /// </summary>
        /// <param name="value">The assoziated <see cref="Value"/>.</param>
        /// <param name="address">(Optional) the associated <see cref="EmailAddress"/> of the <paramref name="value"/>.</param>
        public Associated(T value, EmailAddress address = null)
        {
            // A null address yields an empty sequence rather than a sequence holding null, so
            // callers can enumerate Addresses without null checks and never see a null element.
            Addresses = address != null ? address.AsEnumerable() : Enumerable.Empty<EmailAddress>();
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Associated{T}"/> class.
        /// </summary>
        /// <param name="value">The assoziated <see cref="Value"/>.</param>
        /// <param name="addresses">The associated <see cref="EmailAddress"/> instances of the <paramref name="value"/>.</param>
        public Associated(T value, IEnumerable<EmailAddress> addresses)
        {
            // Unlike the single-address constructor, a null sequence is rejected here instead of
            // being mapped to an empty one.
            if (addresses == null)
            {
                throw new ArgumentNullException(nameof(addresses));
            }
            
            // The sequence is materialized only when required, so a lazy query is not re-evaluated
            // each time Addresses is enumerated.
            Addresses = addresses.MaterializeIfRequired();
            Value = value;
        }
    }
}
