using System;

using JetBrains.Annotations;

using Brarebex.Net;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Full information about the PGP key. 
    /// </summary>
    public class PgpKeyMessageTrackSummary
    {
        /// <summary>
        /// The UserId of the key.
        /// </summary>
        [NotNull]
        // Serialization
        // ReSharper disable once MemberCanBePrivate.Global
        public EmailAddressWithDisplayName UserId { get; }

        /// <summary>
        /// Gets the fingerprint of the key.
        /// </summary>
        [NotNull]
        // Serialization
        // ReSharper disable once MemberCanBePrivate.Global
        public string Footprint { get; }

        /// <summary>
        /// Arguments are stored as given; the NotNull markings are not checked at runtime.
        /// </summary>
        [JsonConstructor]
        public PgpKeyMessageTrackSummary([NotNull] EmailAddressWithDisplayName userId, [NotNull] string footprint, DateTime validFrom, DateTime? validTo)
        {
            UserId = userId;
            Footprint = footprint;
            ValidFrom = validFrom;
            // A null ValidTo means the key has no end of validity.
            ValidTo = validTo;
        }

        /// <summary>
        /// Gets the start of the period, in which the key is valid.
        /// </summary>
        // Serialization
        // ReSharper disable once MemberCanBePrivate.Global
        public DateTime ValidFrom { get; }

        /// <summary>
        /// Gets the end of the period, in which the key is valid.
        /// </summary>
        // Serialization
        // ReSharper disable once MemberCanBePrivate.Global
        public DateTime? ValidTo { get; }
    }
}
