/*
 * Records the result of a DMARC check on one message as an immutable entry that can be stored as
 * JSON. It holds the From domain, the DKIM and SPF results, the alignment flags, the policies and
 * the ARC override details. The explicit interface property builds the set of authenticated sender
 * domains from several sources: a DMARC pass, clean DKIM signatures, passing SPF checks,
 * ARC-authenticated domains and ARC overrides. The JSON constructor turns null result sequences
 * into empty ones. A nested converter lets the DKIM results be read from either an array or a
 * single object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.Net;
using Brarebex.EvdaDor.Net.Smtp.Dmarc;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    public sealed class DmarcValidationEntry : ExtendableValidationEntry, ISenderAuthentication
    {
        public DmarcPolicy EffectivePolicy { get; }

        [JsonIgnore]
        IEnumerable<string> ISenderAuthentication.AuthenticatedDomains
        {
            get
            {
                // The comparison ignores case, so a domain reported in different casing by several
                // checks appears only once in the returned set.
                var sender = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                // The From domain comes in here only when DMARC itself passed or passed on a best
                // guess. The ARC override check below can still add it after a failure.
                if (ValidationResult == DmarcValidationResult.Success ||
                    ValidationResult == DmarcValidationResult.BestGuessPass)
                {
                    sender.TryAdd(Rfc5322FromDomain);
                }

                // Only signatures whose failure flags equal None contribute. The domain taken is
                // the signature's authenticated domain, which need not match the From domain.
                foreach (var dkim in DkimResult.Where(x => x.Failures == DkimSignatureFailures.None))
                {
                    sender.TryAdd(dkim.AuthenticatedDomain);
                }

                // The enum is written with its full name because the SpfResult property hides the
                // type name inside this class.
                foreach (var spf in SpfResult.Where(x => x.Result == Brarebex.EvdaDor.Net.SpfResult.Pass))
                {
                    sender.TryAdd(spf.Domain);
                }

                if (ArcDkimAuthenticatedDomain.IsNotNullOrEmpty())
                {
                    sender.TryAdd(ArcDkimAuthenticatedDomain);
                }

                if (ArcSpfAuthenticatedDomain.IsNotNullOrEmpty())
                {
                    sender.TryAdd(ArcSpfAuthenticatedDomain);
                }

                // When an ARC override applies, the From domain is added even if ValidationResult
                // failed. If it was already added above, the set keeps a single copy.
                if (ArcDmarcOverride is ArcDmarcOverride.TreatSenderAsSender or
                    ArcDmarcOverride.TreatOriginatorAsSender or
                    ArcDmarcOverride.BestGuessPass)
                {
                    sender.TryAdd(Rfc5322FromDomain);
                }

                return sender;
            }
        }

        public string Rfc5322FromDomain { get; }
        public DmarcValidationResult ValidationResult { get; }
        public string OrganizationalDomain { get; }

        [JsonConverter(typeof(DkimResultConverter))]
        public IEnumerable<DkimValidationResult> DkimResult { get; } = Array.Empty<DkimValidationResult>();

        public SpfValidationStatus SpfValidationStatus { get; }
        public IEnumerable<SpfValidationResult> SpfResult { get; } = Array.Empty<SpfValidationResult>();
        public bool? DkimAlignment { get; }
        public bool? SpfAlignment { get; }
        public DmarcPolicy? ApplicablePolicy { get; }
        public ArcDmarcOverride ArcDmarcOverride { get; }
        public string ArcDkimAuthenticatedDomain { get; }
        public string ArcSpfAuthenticatedDomain { get; }
        public int DmarcPolicyNoneScl { get; }

        [JsonConstructor]
        [Browsable(false)]
        public DmarcValidationEntry(
            string rfc5322FromDomain,
            DmarcValidationResult validationResult,
            string organizationalDomain,
            IEnumerable<DkimValidationResult> dkimResult,
            SpfValidationStatus spfValidationStatus,
            IEnumerable<SpfValidationResult> spfResult,
            bool? dkimAlignment,
            bool? spfAlignment,
            DmarcPolicy? applicablePolicy,
            DmarcPolicy effectivePolicy,
            ArcDmarcOverride arcDmarcOverride = ArcDmarcOverride.None,
            string arcDkimAuthenticatedDomain = null,
            string arcSpfAuthenticatedDomain = null,
            string error = null,
            int dmarcPolicyNoneScl = 0)
            : base(error)
        {
            EffectivePolicy = effectivePolicy;
            ArcDmarcOverride = arcDmarcOverride;
            ArcDkimAuthenticatedDomain = arcDkimAuthenticatedDomain;
            ArcSpfAuthenticatedDomain = arcSpfAuthenticatedDomain;
            DmarcPolicyNoneScl = dmarcPolicyNoneScl;

            Rfc5322FromDomain = rfc5322FromDomain;
            ValidationResult = validationResult;
            OrganizationalDomain = organizationalDomain;
            // A null argument becomes an empty sequence, so code reading DkimResult or SpfResult
            // never has to check for null.
            DkimResult = dkimResult?.MaterializeIfRequired() ?? Enumerable.Empty<DkimValidationResult>();
            SpfResult = spfResult?.MaterializeIfRequired() ?? Enumerable.Empty<SpfValidationResult>();
            DkimAlignment = dkimAlignment;
            SpfAlignment = spfAlignment;
            SpfValidationStatus = spfValidationStatus;
            ApplicablePolicy = applicablePolicy;
        }

        /// <summary>
        /// An error-only entry leaves the strings null and the enums at their defaults. DkimResult
        /// and SpfResult keep their empty-array initializers.
        /// </summary>
        public DmarcValidationEntry(string error) : base(error)
        {
        }

        protected override OperationType OperationType => OperationType.DmarcValidationEntry;

        private class DkimResultConverter : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                serializer.Serialize(writer, value);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // A single DKIM object found where an array is expected is wrapped into a
                // one-element array. This lets JSON holding one object per entry still load into
                // the sequence property.
                if (reader.TokenType != JsonToken.StartArray)
                {
                    return new[] { serializer.Deserialize<DkimValidationResult>(reader) };
                }

                return serializer.Deserialize(reader, objectType);
            }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DkimValidationResult);
            }
        }
    }
}
