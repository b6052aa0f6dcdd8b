/*
 * Carries the fields of an address rewriting entry to the replication layer as the artifact for
 * adding an entry. The base class stores the fields and holds the replication role settings. This
 * serializable subtype adds no state of its own.
 */
using System;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    [Serializable]
    public class AddAddressRewritingEntryReplicationArtifact : AddressRewritingEntryReplicationArtifact
    {
        /// <summary>
        /// Passes every argument straight to the base constructor without any checks. Rules such as
        /// the Custom restriction requirements are enforced in AddressRewritingEntry, not here.
        /// </summary>
        public AddAddressRewritingEntryReplicationArtifact(
                                        EmailAddress internalAddress,
                                        EmailAddress externalAddress,
                                        RecipientRestrictionType recipientRestrictionType,
                                        string customRecipientDomainRestriction,
                                        bool isAutomaticEntry, InboundMailRewritingBehavior inboundMailRewritingBehavior, EmailAddress alternativeInternalAddress)
            : base(internalAddress, externalAddress, recipientRestrictionType, customRecipientDomainRestriction, isAutomaticEntry, inboundMailRewritingBehavior, alternativeInternalAddress)
        {
        }
    }
}
