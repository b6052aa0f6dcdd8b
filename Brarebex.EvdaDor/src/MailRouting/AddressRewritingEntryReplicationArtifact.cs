/*
 * Serializable base for replication artifacts that carry address rewriting entry data. Its
 * attribute marks these artifacts for the gateway and user management roles. Derived types such as
 * the add artifact supply the values through the protected constructor, which sets each property
 * once.
 */
using System;
using Brarebex.EvdaDor.Replication;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    public abstract class AddressRewritingEntryReplicationArtifact : ReplicationArtifact.Global
    {
        public bool IsAutomaticEntry { get; private set; }

        public EmailAddress InternalAddress { get; private set; }

        public EmailAddress ExternalAddress { get; private set; }

        /// <summary>
        /// Gets the custom recipient domain restriction.
        /// </summary>
        /// <value>The custom recipient domain restriction.</value>
        public string CustomRecipientDomainRestriction { get; private set; }

        /// <summary>
        /// Gets the recipient domain restriction.
        /// </summary>
        /// <value>The recipient domain restriction.</value>
        public RecipientRestrictionType RecipientRestrictionType { get; private set; }

        /// <summary>
        /// A validated AddressRewritingEntry sets this only together with the
        /// RewriteToAlternativeInternalAddress behavior. This class does not enforce that pairing
        /// itself.
        /// </summary>
        public EmailAddress AlternativeInternalAddress { get; private set; }

        public InboundMailRewritingBehavior InboundMailRewritingBehavior { get; private set; }

        /// <summary>
        /// Copies each argument as given, with no null or consistency checks. A null address, or a
        /// behavior that does not match the alternative address, passes through unchanged.
        /// </summary>
        protected AddressRewritingEntryReplicationArtifact(
                                        EmailAddress internalAddress,
                                        EmailAddress externalAddress,
                                        RecipientRestrictionType recipientRestrictionType,
                                        string customRecipientDomainRestriction,
                                        bool isAutomaticEntry, InboundMailRewritingBehavior inboundMailRewritingBehavior, EmailAddress alternativeInternalAddress)
        {
            AlternativeInternalAddress = alternativeInternalAddress;
            InboundMailRewritingBehavior = inboundMailRewritingBehavior;
            IsAutomaticEntry = isAutomaticEntry;

            InternalAddress = internalAddress;
            ExternalAddress = externalAddress;
            RecipientRestrictionType = recipientRestrictionType;
            CustomRecipientDomainRestriction = customRecipientDomainRestriction;
        }
    }
}
