/*
 * Replication artifact that describes removing an address rewriting entry, carrying the same entry
 * data as its base type.
 */
using System;

using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// An artifact for the replication of removing an address rewriting entry
    /// </summary>
    [Serializable]
    public class RemoveAddressRewritingEntryReplicationArtifact : AddressRewritingEntryReplicationArtifact
    {
        /// <summary>
        /// All seven values go to the base unchanged; this type adds no members of its own.
        /// </summary>
        public RemoveAddressRewritingEntryReplicationArtifact(EmailAddress internalAddress, EmailAddress externalAddress, RecipientRestrictionType recipientRestrictionType, string customRecipientDomainRestriction, bool isAutomaticEntry, InboundMailRewritingBehavior inboundMailRewritingBehavior, EmailAddress alternativeInternalAddress)
            : base(internalAddress, externalAddress, recipientRestrictionType, customRecipientDomainRestriction, isAutomaticEntry, inboundMailRewritingBehavior, alternativeInternalAddress)
        {
        }
    }
}
