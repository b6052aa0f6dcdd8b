/*
 * Makes claim sets treat two claims as equal when their ToString text matches (for Claim, that
 * text is its type and value). Every caller shares one lazily created instance.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace Brarebex.EvdaDor.Security.Claims
{
    public class ClaimComparer : IEqualityComparer<Claim>
    {
        private static readonly Lazy<ClaimComparer> Lazy = new Lazy<ClaimComparer>(() =>
        {
            return new ClaimComparer();
        });

        public static ClaimComparer Instance => Lazy.Value;

        private ClaimComparer()
        { }

        public bool Equals(Claim x, Claim y)
        {
            return x?.ToString() == y?.ToString();
        }

        /// <summary>
        /// Hashing ignores case while Equals does not, so two claims that differ only in case share
        /// a hash but are not equal.
        /// </summary>
        public int GetHashCode(Claim obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.ToString());
        }
    }
}
