/*
 * Records the outcome of the sender and recipient header checks for one message as a validation
 * entry. An entry is either built in one go through the full constructor, or created empty and
 * filled step by step through the Set methods, each of which overwrites its own group of results.
 * The JSON constructor also folds a single local address and a bare DNS result into the list and
 * wrapper forms. The two verdicts, IsSenderAddressValid and IsRecipientAddressValid, are computed
 * from the stored flags on each read and are not serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.Serialization;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Every stored property has a private setter, so after construction the state changes only
    /// through the Set methods below.
    /// </summary>
    [Serializable]
    public class SenderRecipientValidationEntry : ExtendableValidationEntry
    {
        /// <summary>
        /// Local addresses that match the header From. This is never null once constructed, because
        /// every assignment turns null into an empty sequence. An empty sequence means the sender
        /// counts as external.
        /// </summary>
        public IEnumerable<LocalAddressWithMatchType> LocalAddresses { get; private set; }

        public IEnumerable<DomainWithMatchType> OwnedDomainsInHeaderFromDisplayName { get; private set; }

        public DnsValidationResultWithLocalAddress DnsValidationResultWithAddress { get; private set; }

        public bool HeaderFromContainsAngleBracketsWithInvalidEmailAddress { get; private set; }

        public bool HeaderFromIsInvalidWithEmptyMailFrom { get; private set; }

        public bool HeaderFromContainsMultipleAddresses { get; private set; }

        public bool HeaderFromDisplayNameContainsDomainDifferentFromEmailAddress { get; private set; }

        /// <summary>
        /// Filled together with the display-name flag from the tuple in
        /// SetHeaderFromValidationResults, and it may be null.
        /// </summary>
        public string HeaderFromDisplayNameOrganizationalDomain { get; private set; }

        public string HeaderFromEmailAddressOrganizationalDomain { get; private set; }

        public bool HeaderToContainsAtSignOutsideOfEmailAddress { get; private set; }

        public bool HeaderToContainsAngleBracketsWithInvalidEmailAddress { get; private set; }

        public bool HeaderToIsEmpty { get; private set; }

        public bool HeaderFromOrToContainMultipleUnicodeLanguagePlanes { get; private set; }

        public bool HeaderToDoesNotContainLocalUser { get; private set; }

        /// <summary>
        /// True exactly when no local address matched, so a fresh entry from the parameterless
        /// constructor reports an external sender.
        /// </summary>
        [JsonIgnore]
        public bool IsHeaderFromExternal
        {
            get { return !LocalAddresses.Any(); }
        }

        [JsonIgnore]
        public bool HeaderFromDisplayNameContainsOwnedDomain
        {
            get => OwnedDomainsInHeaderFromDisplayName.Any();
        }
        /// <summary>
        /// Sender verdict: the From must be external and none of the five From flags may be set.
        /// For example, one matching local address makes IsHeaderFromExternal false, so the result
        /// is false even with every flag clear. The Unicode-plane flag and the DNS result are not
        /// part of this check.
        /// </summary>
        [JsonIgnore]
        public bool IsSenderAddressValid =>
            IsHeaderFromExternal &&
            !HeaderFromContainsAngleBracketsWithInvalidEmailAddress &&
            !HeaderFromIsInvalidWithEmptyMailFrom &&
            !HeaderFromContainsMultipleAddresses &&
            !HeaderFromDisplayNameContainsOwnedDomain &&
            !HeaderFromDisplayNameContainsDomainDifferentFromEmailAddress;


        /// <summary>
        /// Recipient verdict: true only when all four To flags are false. The Unicode-plane flag is
        /// left out here too.
        /// </summary>
        [JsonIgnore]
        public bool IsRecipientAddressValid =>
            !HeaderToContainsAngleBracketsWithInvalidEmailAddress &&
            !HeaderToContainsAtSignOutsideOfEmailAddress &&
            !HeaderToIsEmpty &&
            !HeaderToDoesNotContainLocalUser;

        /// <summary>
        /// Deserialization path, hidden from designers by Browsable(false). When
        /// isHeaderFromExternal is true, the local addresses are dropped entirely, including any
        /// list given. Otherwise localAddress is merged in front of localAddresses, with DKIM
        /// authentication set to false. If dnsValidationResultWithAddress equals its default value,
        /// a wrapper is built from dnsValidationResult and localAddress instead. For example,
        /// isHeaderFromExternal false, a given localAddress, isExactMatch true and an empty list
        /// give a single ExactMatch entry.
        /// </summary>
        [JsonConstructor]
        [Browsable(false)]
        public SenderRecipientValidationEntry(
            bool isHeaderFromExternal,
            EmailAddress localAddress,
            bool isExactMatch,
            HeaderFromDnsValidationResult dnsValidationResult,
            bool headerFromContainsAtSignOutsideOfEmailAddress,
            IEnumerable<LocalAddressWithMatchType> localAddresses,
            IEnumerable<DomainWithMatchType> ownedDomainsInHeaderFromDisplayName,
            DnsValidationResultWithLocalAddress dnsValidationResultWithAddress,
            bool headerFromContainsAngleBracketsWithInvalidEmailAddress,
            bool headerFromIsInvalidWithEmptyMailFrom,
            bool headerFromContainsMultipleAddresses,
            bool headerFromDisplayNameContainsDomainDifferentFromEmailAddress,
            string headerFromDisplayNameOrganizationalDomain,
            string headerFromEmailAddressOrganizationalDomain,
            bool headerToContainsAtSignOutsideOfEmailAddress,
            bool headerToContainsAngleBracketsWithInvalidEmailAddress,
            bool headerToIsEmpty,
            bool headerFromOrToContainMultipleUnicodeLanguagePlanes,
            bool headerToDoesNotContainLocalUser)
            : this(
                isHeaderFromExternal ? Enumerable.Empty<LocalAddressWithMatchType>() : MergeLocalAddresses(localAddress, isExactMatch, false, localAddresses),
                ownedDomainsInHeaderFromDisplayName,
                dnsValidationResultWithAddress == default(DnsValidationResultWithLocalAddress)
                    ? new DnsValidationResultWithLocalAddress(dnsValidationResult, localAddress)
                    : dnsValidationResultWithAddress,
                headerFromContainsAngleBracketsWithInvalidEmailAddress,
                headerFromIsInvalidWithEmptyMailFrom,
                headerFromContainsMultipleAddresses,
                headerFromDisplayNameContainsDomainDifferentFromEmailAddress,
                headerFromDisplayNameOrganizationalDomain,
                headerFromEmailAddressOrganizationalDomain,
                headerToContainsAtSignOutsideOfEmailAddress,
                headerToContainsAngleBracketsWithInvalidEmailAddress,
                headerToIsEmpty,
                headerFromOrToContainMultipleUnicodeLanguagePlanes,
                headerToDoesNotContainLocalUser)
        {
        }

        /// <summary>
        /// Full constructor that all other paths funnel into, and the error passed to the base is
        /// null. Both sequences go through MaterializeIfRequired, and null becomes an empty
        /// sequence so the derived verdicts never see null.
        /// </summary>
        public SenderRecipientValidationEntry(
            IEnumerable<LocalAddressWithMatchType> localAddresses,
            IEnumerable<DomainWithMatchType> ownedDomainsInHeaderFromDisplayName,
            DnsValidationResultWithLocalAddress dnsValidationResultWithAddress,
            bool headerFromContainsAngleBracketsWithInvalidEmailAddress,
            bool headerFromIsInvalidWithEmptyMailFrom,
            bool headerFromContainsMultipleAddresses,
            bool headerFromDisplayNameContainsDomainDifferentFromEmailAddress,
            string headerFromDisplayNameOrganizationalDomain,
            string headerFromEmailAddressOrganizationalDomain,
            bool headerToContainsAtSignOutsideOfEmailAddress,
            bool headerToContainsAngleBracketsWithInvalidEmailAddress,
            bool headerToIsEmpty,
            bool headerFromOrToContainMultipleUnicodeLanguagePlanes,
            bool headerToDoesNotContainLocalUser)
            : base(null)
        {
            LocalAddresses = localAddresses?.MaterializeIfRequired() ?? Enumerable.Empty<LocalAddressWithMatchType>();
            OwnedDomainsInHeaderFromDisplayName = ownedDomainsInHeaderFromDisplayName?.MaterializeIfRequired() ?? Enumerable.Empty<DomainWithMatchType>();
            DnsValidationResultWithAddress = dnsValidationResultWithAddress;
            HeaderFromContainsAngleBracketsWithInvalidEmailAddress = headerFromContainsAngleBracketsWithInvalidEmailAddress;
            HeaderFromIsInvalidWithEmptyMailFrom = headerFromIsInvalidWithEmptyMailFrom;
            HeaderFromContainsMultipleAddresses = headerFromContainsMultipleAddresses;
            HeaderFromDisplayNameContainsDomainDifferentFromEmailAddress = headerFromDisplayNameContainsDomainDifferentFromEmailAddress;
            HeaderFromDisplayNameOrganizationalDomain = headerFromDisplayNameOrganizationalDomain;
            HeaderFromEmailAddressOrganizationalDomain = headerFromEmailAddressOrganizationalDomain;
            HeaderToContainsAtSignOutsideOfEmailAddress = headerToContainsAtSignOutsideOfEmailAddress;
            HeaderToContainsAngleBracketsWithInvalidEmailAddress = headerToContainsAngleBracketsWithInvalidEmailAddress;
            HeaderToIsEmpty = headerToIsEmpty;
            HeaderFromOrToContainMultipleUnicodeLanguagePlanes = headerFromOrToContainMultipleUnicodeLanguagePlanes;
            HeaderToDoesNotContainLocalUser = headerToDoesNotContainLocalUser;
        }

        /// <summary>
        /// Starts with empty sequences, every flag false and the DNS wrapper at its default, so
        /// both verdicts read true until a Set method runs.
        /// </summary>
        public SenderRecipientValidationEntry()
            : base(null)
        {
            LocalAddresses = Enumerable.Empty<LocalAddressWithMatchType>();
            OwnedDomainsInHeaderFromDisplayName = Enumerable.Empty<DomainWithMatchType>();
        }

        protected override OperationType OperationType => OperationType.SenderRecipientValidationEntry;

        /// <summary>
        /// Replaces both sequences rather than appending to them, using the same null-to-empty rule
        /// as the constructor.
        /// </summary>
        public void SetHeaderFromExternalValidationResults(IEnumerable<LocalAddressWithMatchType> localAddresses, IEnumerable<DomainWithMatchType> ownedDomainsInHeaderFromDisplayName)
        {
            LocalAddresses = localAddresses?.MaterializeIfRequired() ?? Enumerable.Empty<LocalAddressWithMatchType>();
            OwnedDomainsInHeaderFromDisplayName = ownedDomainsInHeaderFromDisplayName?.MaterializeIfRequired() ?? Enumerable.Empty<DomainWithMatchType>();
        }

        /// <summary>
        /// Overwrites any earlier DNS wrapper with a new one that pairs the result with the
        /// address.
        /// </summary>
        public void SetHeaderFromDnsValidationResults(HeaderFromDnsValidationResult dnsValidationResult, EmailAddress localAddress)
        {
            DnsValidationResultWithAddress = new DnsValidationResultWithLocalAddress(dnsValidationResult, localAddress);
        }

        /// <summary>
        /// Sets the three From flags and unpacks the tuple into the display-name flag and both
        /// organizational domains, so those three values always change together.
        /// </summary>
        public void SetHeaderFromValidationResults(
            bool headerFromContainsAngleBracketsWithInvalidEmailAddress,
            bool headerFromIsInvalidWithEmptyMailFrom,
            bool headerFromContainsMultipleAddresses,
            (bool isHeaderFromDisplayNameContainsDomainDifferentFromEmailAddress, string headerFromDisplayNameOrganizationalDomain, string headerFromEmailAddressOrganizationalDomain) headerFromDisplayNameContainsDomainDifferentFromEmailAddress)
        {
            HeaderFromContainsAngleBracketsWithInvalidEmailAddress = headerFromContainsAngleBracketsWithInvalidEmailAddress;
            HeaderFromIsInvalidWithEmptyMailFrom = headerFromIsInvalidWithEmptyMailFrom;
            HeaderFromContainsMultipleAddresses = headerFromContainsMultipleAddresses;
            HeaderFromDisplayNameContainsDomainDifferentFromEmailAddress = headerFromDisplayNameContainsDomainDifferentFromEmailAddress.isHeaderFromDisplayNameContainsDomainDifferentFromEmailAddress;
            HeaderFromDisplayNameOrganizationalDomain = headerFromDisplayNameContainsDomainDifferentFromEmailAddress.headerFromDisplayNameOrganizationalDomain;
            HeaderFromEmailAddressOrganizationalDomain = headerFromDisplayNameContainsDomainDifferentFromEmailAddress.headerFromEmailAddressOrganizationalDomain;
        }

        /// <summary>
        /// Sets only the three listed To flags. HeaderToDoesNotContainLocalUser keeps its value and
        /// is set separately.
        /// </summary>
        public void SetHeaderToValidationResults(bool headerToContainsAtSignOutsideOfEmailAddress, bool headerToContainsAngleBracketsWithInvalidEmailAddress, bool headerToIsEmpty)
        {
            HeaderToContainsAtSignOutsideOfEmailAddress = headerToContainsAtSignOutsideOfEmailAddress;
            HeaderToContainsAngleBracketsWithInvalidEmailAddress = headerToContainsAngleBracketsWithInvalidEmailAddress;
            HeaderToIsEmpty = headerToIsEmpty;
        }

        /// <summary>
        /// One-way setter: it only ever sets true, so the flag can be cleared only by building a
        /// new entry.
        /// </summary>
        public void SetHeaderFromAndToMultipleUnicodeLanguagePlanes()
        {
            HeaderFromOrToContainMultipleUnicodeLanguagePlanes = true;
        }

        /// <summary>
        /// Also one-way, and once set the flag makes IsRecipientAddressValid false.
        /// </summary>
        public void SetHeaderToDoesNotContainLocalUser()
        {
            HeaderToDoesNotContainLocalUser = true;
        }

        /// <summary>
        /// Lazy iterator, so nothing runs until the sequence is enumerated. A non-null localAddress
        /// comes first, tagged ExactMatch or PatternMatch according to isExactMatch, followed by
        /// every item of localAddresses in order; null inputs add nothing. For example,
        /// localAddress a, isExactMatch false and the list [b, c] yield a as PatternMatch, then b,
        /// then c.
        /// </summary>
        private static IEnumerable<LocalAddressWithMatchType> MergeLocalAddresses(EmailAddress localAddress, bool isExactMatch, bool isAuthenticatedByDkim, IEnumerable<LocalAddressWithMatchType> localAddresses)
        {
            if (localAddress != null)
            {
                yield return new LocalAddressWithMatchType(localAddress, isExactMatch ? HeaderFromExternalMatchType.ExactMatch : HeaderFromExternalMatchType.PatternMatch, isAuthenticatedByDkim);
            }

            if (localAddresses != null)
            {
                foreach (LocalAddressWithMatchType localAddressWithMatchType in localAddresses)
                {
                    yield return localAddressWithMatchType;
                }
            }
        }
    }
}
