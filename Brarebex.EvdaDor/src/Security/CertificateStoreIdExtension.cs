/*
 * Maps between the single CertificateStoreId value and the combinable CertificateStoreIds value. A
 * single id becomes its flag or flag set, and a flag set expands back into the single ids it
 * contains.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
    public static class CertificateStoreIdExtension
    {
        public static CertificateStoreIds ToCertificateStoreIds(this CertificateStoreId id)
        {
            switch (id)
            {
                case CertificateStoreId.Intermediate:
                    return CertificateStoreIds.Intermediate;
                case CertificateStoreId.My:
                    return CertificateStoreIds.My;
                case CertificateStoreId.Root:
                    return CertificateStoreIds.Root;
                case CertificateStoreId.TrustedPeople:
                    return CertificateStoreIds.TrustedPeople;
                case CertificateStoreId.Quarantined:
                    return CertificateStoreIds.Quarantined;
                // ToCertificateStoreIdList never yields Auto or All. Converting either one and
                // expanding the result therefore gives individual store ids, not the original
                // value.
                case CertificateStoreId.Auto:
                    return CertificateStoreIds.AllTrusted;
                // The union of the five stores listed. Expanding it yields My, TrustedPeople,
                // Intermediate, Root, Quarantined.
                case CertificateStoreId.All:
                    return CertificateStoreIds.My | CertificateStoreIds.TrustedPeople
                                                  | CertificateStoreIds.Intermediate | CertificateStoreIds.Root
                                                  | CertificateStoreIds.Quarantined;
                // Any id without a case above throws NotSupportedException.
                default:
                    throw new NotSupportedException($"The ID {id} is not supported.");
            }
        }

        /// <summary>
        /// Yields ids in the fixed order My, TrustedPeople, Intermediate, Root, Quarantined,
        /// whatever order the flags were combined in. For example, Root | My yields My and then
        /// Root.
        /// </summary>
        public static IEnumerable<CertificateStoreId> ToCertificateStoreIdList(this CertificateStoreIds ids)
        {
            if (ids.HasFlag(CertificateStoreIds.My)) yield return CertificateStoreId.My;
            if (ids.HasFlag(CertificateStoreIds.TrustedPeople)) yield return CertificateStoreId.TrustedPeople;
            if (ids.HasFlag(CertificateStoreIds.Intermediate)) yield return CertificateStoreId.Intermediate;
            if (ids.HasFlag(CertificateStoreIds.Root)) yield return CertificateStoreId.Root;
            if (ids.HasFlag(CertificateStoreIds.Quarantined)) yield return CertificateStoreId.Quarantined;
        }
    }
}
