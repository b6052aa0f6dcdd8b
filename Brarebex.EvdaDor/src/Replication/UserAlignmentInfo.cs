/*
 * Summarizes one user of one tenant as a pair of Crc64.Compute values. The base hash covers the
 * user's addresses plus the outbound and inbound content filter set strings. The extended hash
 * covers group names and custom field values, and it is null when the Create overload without
 * those inputs is used. Every Create overload goes through the constructor, which rejects a
 * missing user name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Brarebex.Net;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    public class UserAlignmentInfo
    {
        public int TenantId { get; }

        public string UserName { get; }

        public long AddressesHash { get; }

        public long? ExtendedHash { get; }

        public UserAlignmentInfo(
            int tenantId,
            string userName,
            long addressesHash,
            long? extendedHash)
        {
            // An empty user name is rejected with ArgumentNullException, just like null.
            if (userName.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userName));
            }

            UserName = userName;
            AddressesHash = addressesHash;
            ExtendedHash = extendedHash;
            TenantId = tenantId;
        }

        public static UserAlignmentInfo Create(int tenantId, string userName, IEnumerable<EmailAddress> addresses, string outboundContentFilterSet, string inboundContentFilterSet, IEnumerable<string> groups, IEnumerable<ICustomFieldValue> customFields)
        {
            return new UserAlignmentInfo(tenantId,
                userName,
                ComputeHash(addresses, outboundContentFilterSet, inboundContentFilterSet),
                ComputeExtendedHash(groups, customFields));
        }

        public static UserAlignmentInfo Create(int tenantId, string userName, IUserSettings userSettings)
        {
            return new UserAlignmentInfo(tenantId,
                userName,
                ComputeHash(userSettings.MailAddresses, userSettings.OutboundContentFilterSet, userSettings.InboundContentFilterSet),
                ComputeExtendedHash(userSettings.Groups, userSettings.CustomFields));
        }

        public static UserAlignmentInfo Create(int tenantId, string userName, IEnumerable<EmailAddress> addresses, string outboundContentFilterSet, string inboundContentFilterSet)
        {
            return new UserAlignmentInfo(tenantId,
                userName,
                ComputeHash(addresses, outboundContentFilterSet, inboundContentFilterSet),
                (long?)null);
        }

        public static long ComputeHash(IEnumerable<EmailAddress> addresses, string contentFilterSet, string inboundContentFilterSet)
        {
            // Addresses are lowercased and sorted, so neither order nor case changes the hash:
            // {B@x, a@x} and {a@x, b@x} hash the same. Both filter set strings are appended
            // directly after the joined addresses, and a null filter string adds nothing. A null
            // addresses sequence makes Select throw.
            return Crc64.Compute(Encoding.UTF8.GetBytes(addresses.Select(e => e.Address.ToLowerInvariant()).OrderBy(e => e).Join() + contentFilterSet + inboundContentFilterSet));
        }

        public static long ComputeExtendedHash(IEnumerable<string> groups, IEnumerable<ICustomFieldValue> customFields)
        {
            // Either input may be null: ?. then yields null, which string concatenation treats as
            // empty. Each custom field maps to Id + Value before sorting, so the order of groups
            // and fields in the input does not affect the result.
            return Crc64.Compute(Encoding.UTF8.GetBytes((groups?.OrderBy(x => x).Join()) + (customFields?.Select(e => e.Id + e.Value).OrderBy(x => x).Join())));
        }
    }
}
