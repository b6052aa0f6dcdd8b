using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarebex.Configuration.Serialization;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Represents the Profile
    /// </summary>
    [Serializable]
    [KnownType(typeof(string[]))]
    [Obsolete("Obsoleted in 15.0 after removing Telekom DeMail provider.", true)]
    public class TelekomDeMailProvider : TelekomDeMailProviderConfiguration
    {
        /// <summary>
        /// Unique Identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Domains which are associated with the provider.
        /// </summary>
        public IReadOnlyCollection<string> AssociatedDomains { get; set; }
    }
}
