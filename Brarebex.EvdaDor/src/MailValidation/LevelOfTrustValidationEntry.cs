/*
 * Extends the spam-confidence filter entry with the scores and flags of a level-of-trust check.
 * Update copies a finished check result into the entry, while MarkAsTrusted sets a sticky trust
 * that a later Update can't clear. Calling MarkAsTrusted before Update therefore keeps
 * MailIsTrusted true even when the result says otherwise. The sticky flag lives in a private field
 * without DataMember, so data-contract serialization doesn't carry it, and a deserialized copy
 * loses the stickiness.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.Serialization;

using InfiniTec.Diagnostics;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailValidation
{
    [KnownType(typeof(LevelOfTrustValidationEntry))]
    [Serializable]
    [DataContract(Name = "FilterValidationEntry")]
    public class LevelOfTrustValidationEntry : FilterValidationEntry, ILevelOfTrustValidationResult
    {
        /// <summary>
        /// Set only by MarkAsTrusted and never cleared, so it blocks every later downgrade of
        /// MailIsTrusted on this object.
        /// </summary>
        private bool _ExplicitlyTrusted;

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float DomainBonus { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float AddressPairingBonus { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float SubjectBonus { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float MessageIdBonus { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public float DsnPoints { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool MailIsTrusted { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool HasLevelOfTrustValidationBeenPerformed { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool SenderDomainIsFreeMailer { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool IsSenderAuthenticated { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool AddressPairingIsWildcardEntry { get; set; }

        [DataMember]
        [JsonProperty(Required = Required.Default)]
        public bool WasHeaderFromAddressUsedForValidation { get; set; }

        protected internal override ValidationEntryType Type => ValidationEntryType.LevelOfTrustValidationEntry;

        /// <summary>
        /// Overwrites every score and flag from result. HasLevelOfTrustValidationBeenPerformed
        /// always becomes true, whatever the result holds. The trace is used only to log a skipped
        /// downgrade.
        /// </summary>
        public void Update(ILevelOfTrustValidationResult result, Trace trace)
        {
            AddressPairingBonus                         = result.AddressPairingBonus;
            DomainBonus                                 = result.DomainBonus;
            SubjectBonus                                = result.SubjectBonus;
            DsnPoints                                   = result.DsnPoints;
            MessageIdBonus                              = result.MessageIdBonus;
            Scl                                         = result.Scl;
            HasLevelOfTrustValidationBeenPerformed      = true;
            SenderDomainIsFreeMailer                    = result.SenderDomainIsFreeMailer;
            IsSenderAuthenticated                       = result.IsSenderAuthenticated;
            AddressPairingIsWildcardEntry               = result.AddressPairingIsWildcardEntry;
            WasHeaderFromAddressUsedForValidation       = result.WasHeaderFromAddressUsedForValidation;

            // Example: after MarkAsTrusted, a result with MailIsTrusted false leaves the value
            // true and logs it, while a result with true simply assigns true. Without a prior
            // MarkAsTrusted, MailIsTrusted always follows the result.
            if (MailIsTrusted && _ExplicitlyTrusted && result.MailIsTrusted == false)
            {
                trace.Verbose($"Level of Trust validation result has {nameof(MailIsTrusted)} = {MailIsTrusted} and is supposed to be set to {result.MailIsTrusted}, skipping because of an explicit trust.");
            }
            else
            {
                MailIsTrusted = result.MailIsTrusted;
            }
        }

        public void MarkAsTrusted()
        {
            MailIsTrusted      = true;
            _ExplicitlyTrusted = true;
        }
    }
}
