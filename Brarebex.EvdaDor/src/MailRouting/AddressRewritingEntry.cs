/*
 * Holds one validated mapping between an internal and an external email address, with the
 * recipient restriction it applies under and the handling of inbound mail. The constructor checks
 * its arguments in a fixed order and turns a Custom restriction of "*" into Any. It assigns the
 * properties only after all checks pass, so every instance already satisfies these rules. All
 * properties have private setters and are set only in the constructor.
 */
using System;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    public sealed class AddressRewritingEntry
    {
        public Guid Id { get; private set; }
        public EmailAddress InternalAddress { get; private set; }
        public EmailAddress ExternalAddress { get; private set; }
        public bool IsAutomaticEntry { get; private set; }
        public string CustomRecipientRestriction { get; private set; }
        public RecipientRestrictionType RecipientRestrictionType { get; private set; }
        public EmailAddress AlternativeInternalAddress { get; private set; }

        public InboundMailRewritingBehavior InboundMailRewritingBehavior { get; private set; }

        public AddressRewritingEntry(
            EmailAddress internalAddress,
            EmailAddress externalAddress,
            RecipientRestrictionType recipientRestrictionType,
            string customRecipientDomainRestriction = null,
            Guid? id = null,
            bool isAutomaticEntry = false,
            InboundMailRewritingBehavior inboundMailRewritingBehavior = InboundMailRewritingBehavior.RewriteToInternalAddress,
            EmailAddress alternativeInternalAddress = null)
        {
            // Undefined is a member of the enum, so it must be rejected explicitly. Out-of-range
            // casts such as (RecipientRestrictionType)999 are caught by the IsDefined check.
            if (recipientRestrictionType == RecipientRestrictionType.Undefined || !Enum<RecipientRestrictionType>.IsDefined(recipientRestrictionType))
            {
                throw new ArgumentException("The RecipientRestrictionType is invalid.", nameof(recipientRestrictionType));
            }

            if (recipientRestrictionType == RecipientRestrictionType.Custom && customRecipientDomainRestriction.IsNullOrWhiteSpace())
            {
                throw new ArgumentException("The CustomRecipientDomainRestriction must be set to a non-empty value if the RecipientRestrictionType is Custom.", nameof(recipientRestrictionType));
            }
            // A De-Mail target requires some form of rewriting for inbound mail. This check runs
            // before the behavior value itself is validated.
            if (recipientRestrictionType == RecipientRestrictionType.DeMail && inboundMailRewritingBehavior == InboundMailRewritingBehavior.DoNothing)
            {
                throw new ArgumentException("The rewriting behaviour 'Do nothing' cannot be used with the target De-Mail on inbound emails.");
            }

            // Trace: Custom with "*" stores Any and a null restriction. Custom with "x" stores
            // Custom and "x". Any other type stores that type and drops any custom text that was
            // passed. As a result, CustomRecipientRestriction is non-null only for Custom.
            if (recipientRestrictionType == RecipientRestrictionType.Custom)
            {
                // as a weak matching rule "*" is allowed as a custom recipient, meaning any recipient
                if (customRecipientDomainRestriction == "*")
                {
                    RecipientRestrictionType = RecipientRestrictionType.Any;
                    CustomRecipientRestriction = null;
                }
                else
                {
                    RecipientRestrictionType = recipientRestrictionType;
                    CustomRecipientRestriction = customRecipientDomainRestriction;
                }
            }
            else
            {
                // if recipient restrictions types are defined the matching restriction is allowed
                RecipientRestrictionType = recipientRestrictionType;
                CustomRecipientRestriction = null;
            }

            Enum<InboundMailRewritingBehavior>.EnsureValueIsDefined(inboundMailRewritingBehavior, false);
            // The alternative address and the behavior must agree in both directions. The address
            // is required for RewriteToAlternativeInternalAddress and must be null for every other
            // behavior.
            if (inboundMailRewritingBehavior == InboundMailRewritingBehavior.RewriteToAlternativeInternalAddress)
            {
                if (alternativeInternalAddress == null)
                {
                    throw new ArgumentException("The alternative local address must be specified if the rewriting behavior for inbound emails is set to 'Rewrite to alternative local address'.", nameof(alternativeInternalAddress));
                }
            }
            else
            {
                if (alternativeInternalAddress != null)
                {
                    throw new ArgumentException("The alternative local address must be set to null if the rewriting behavior for inbound emails is not set to 'Rewrite to alternative local address'.", nameof(alternativeInternalAddress));
                }
            }

            // A supplied id is kept as is; otherwise a new Guid is generated. The null checks on
            // the addresses come last, so a restriction or behavior error is reported before a
            // missing address.
            Id = id ?? Guid.NewGuid();
            InternalAddress = internalAddress ?? throw new ArgumentNullException(nameof(internalAddress));
            ExternalAddress = externalAddress ?? throw new ArgumentNullException(nameof(externalAddress));
            IsAutomaticEntry = isAutomaticEntry;
            AlternativeInternalAddress = alternativeInternalAddress;
            InboundMailRewritingBehavior = inboundMailRewritingBehavior;
        }
    }
}
