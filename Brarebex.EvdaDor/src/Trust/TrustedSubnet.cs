/*
 * Extends Subnet with an entry type and defines equality over both. Two instances are equal only
 * when the base Subnet comparison holds and their entry types match. GetHashCode combines the base
 * hash with the entry type's hash, so equal instances hash alike.
 */
using System;
using System.Net;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Trust
{
    /// <summary>
    /// Specifies a subnet which can be trusted.
    /// </summary>
    [Serializable]
    public class TrustedSubnet : Subnet, IEquatable<TrustedSubnet>
    {
        public TrustedSubnet(IPAddress address, int subnetSize, TrustedSubnetEntryType entryType) : base(address, subnetSize)
        {
            _EntryType = entryType;
        }

        /// <summary>
        /// Gets the type of the trusted subnet entry.
        /// </summary>
        public TrustedSubnetEntryType EntryType => _EntryType; 

        public bool Equals(TrustedSubnet trustedSubnet)
        {
            if (trustedSubnet == null)
            {
                return false;
            }

            // The cast selects Subnet's Equals(Subnet) overload, so the subnet part is compared by
            // Subnet's own rules.
            if (!base.Equals((Subnet) trustedSubnet))
            {
                return false;
            }

            return Equals(_EntryType, trustedSubnet._EntryType);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any object that is not a TrustedSubnet becomes null through the as-cast and compares
            // unequal.
            return Equals(obj as TrustedSubnet);
        }

        public override int GetHashCode()
        {
            // For example, a base hash of 100 and an entry type hash of 2 give 100 + 29 * 2 = 158.
            return base.GetHashCode() + 29 * _EntryType.GetHashCode();
        }

        private readonly TrustedSubnetEntryType _EntryType;
    }
}
