using System;
using System.Collections.Generic;
using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.MentanaClaimsoft
{
    /// <summary>
    /// Represents a single account name with a collection of domains.
    /// </summary>
    [Serializable]
    public class MentanaClaimsoftDeMailMailbox
    {
        /// <summary>
        /// Gets the string of the account name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a collection of all domains associated with this account name.
        /// </summary>
        public IEnumerable<MentanaClaimsoftDeMailDomain> AssociatedDomains { get; private set; }

        /// <summary>
        /// Creates a new instance if the <see cref="MentanaClaimsoftDeMailMailbox" /> class.
        /// </summary>
        /// <param name="name">Name of the account.</param>
        /// <param name="associatedDomains">Collection of all availabe domains of this account.</param>
        public MentanaClaimsoftDeMailMailbox(string name, IEnumerable<MentanaClaimsoftDeMailDomain> associatedDomains)
        {
            // The name is stored without validation.
            Name = name;
            // Domains are materialized once at construction through Execute, so later enumeration
            // does not re-run the source query. A null argument is passed to Execute unchecked.
            AssociatedDomains = associatedDomains.Execute();
        }
    }
}
