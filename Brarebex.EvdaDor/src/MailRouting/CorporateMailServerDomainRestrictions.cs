/*
 * Holds a restriction mode and the list of domains it applies to for a corporate mail server. Each
 * constructor copies the domains into a new list and turns null into an empty list, so later
 * changes to the caller's sequence are not seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailRouting
{
    public class CorporateMailServerDomainRestrictions
    {
        public CorporateMailServerDomainRestrictionMode Mode { get; set; }

        public ICollection<string> Domains { get; set; } = new List<string>();

        public CorporateMailServerDomainRestrictions()
        {
        }

        /// <summary>
        /// Rejects undefined mode values, such as a cast from an out-of-range integer, with
        /// InvalidEnumArgumentException before anything is assigned.
        /// </summary>
        public CorporateMailServerDomainRestrictions(CorporateMailServerDomainRestrictionMode mode, IEnumerable<string> domains)
        {
            if (!Enum.IsDefined(typeof(CorporateMailServerDomainRestrictionMode), mode))
            {
                throw new InvalidEnumArgumentException(nameof(mode), (int)mode, typeof(CorporateMailServerDomainRestrictionMode));
            }

            Mode = mode;
            Domains = domains?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Used for JSON. It also reads the older isRestricted flag. Missing keeps mode. False gives
        /// None. True forces SpecificCorporateDomains.
        /// </summary>
        [JsonConstructor]
        private CorporateMailServerDomainRestrictions(
            IEnumerable<string> domains,
            CorporateMailServerDomainRestrictionMode mode,
            bool? isRestricted)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            Domains = domains?.ToList() ?? new List<string>();
#pragma warning restore CS0618 // Type or member is obsolete
#pragma warning disable CS0618 // Type or member is obsolete
            // Unlike the public constructor, this path does not check that mode is defined.
            // Example: JSON with isRestricted true and mode None ends up as
            // SpecificCorporateDomains.
            Mode = isRestricted.HasValue == false
                        ? mode
                        : isRestricted.GetValueOrDefault() == false
                            ? CorporateMailServerDomainRestrictionMode.None
                            : CorporateMailServerDomainRestrictionMode.SpecificCorporateDomains;
#pragma warning restore CS0618 // Type or member is obsolete
        }
    }
}
