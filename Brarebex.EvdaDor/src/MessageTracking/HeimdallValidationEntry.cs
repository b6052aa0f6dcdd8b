/*
 * Collects the aggregated Heimdall outcome for a message: an overall action and Scl value, any
 * missing modules, and separate aggregated and detailed results for the email itself, its
 * attachments and its URLs. The public result constructor forwards to a private JSON constructor
 * with a null error. The error constructor stores only the error text. Because the JSON
 * constructor is private, Newtonsoft.Json can restore the results and an error in one call, while
 * other callers must choose one or the other.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class HeimdallValidationEntry : ExtendableValidationEntry
    {
        protected override OperationType OperationType => OperationType.Heimdall;

        public HeimdallActionType AggregatedAction { get; }
        public int? AggregatedSclValue { get; }
        /// <summary>
        /// Nullable and stored as passed, so null means no value was supplied.
        /// </summary>
        public HeimdallModule? MissingModules { get; }
        public HeimdallAggregatedResult AggregatedEmailResult { get; }
        public IReadOnlyCollection<HeimdallResult> EmailResults { get; }
        public HeimdallAggregatedResult AggregatedAttachmentResult { get; }
        public IReadOnlyCollection<HeimdallAttachmentResult> AttachmentResults { get; }
        public HeimdallAggregatedResult AggregatedUrlResult { get; }
        public IReadOnlyCollection<HeimdallUrlResult> UrlResults { get; }

        public HeimdallValidationEntry(
            HeimdallActionType aggregatedAction,
            int? aggregatedSclValue,
            HeimdallModule? missingModules,
            HeimdallAggregatedResult aggregatedEmailResult,
            IReadOnlyCollection<HeimdallResult> emailResults,
            HeimdallAggregatedResult aggregatedAttachmentResult,
            IReadOnlyCollection<HeimdallAttachmentResult> attachmentResults,
            HeimdallAggregatedResult aggregatedUrlResult,
            IReadOnlyCollection<HeimdallUrlResult> urlResults) : this(aggregatedAction, aggregatedSclValue, missingModules, aggregatedEmailResult,
                                                                      emailResults, aggregatedAttachmentResult, attachmentResults,
                                                                      aggregatedUrlResult, urlResults, null)
        {
        }

        /// <summary>
        /// Leaves every result property at its default: the collections and nullables are null, and
        /// the three aggregated structs hold their default value.
        /// </summary>
        public HeimdallValidationEntry(string error) : base(error)
        {
        }

        /// <summary>
        /// Takes the error alongside the results, so a serialized entry of either kind round-trips
        /// through this one constructor.
        /// </summary>
        [JsonConstructor]
        private HeimdallValidationEntry(
            HeimdallActionType aggregatedAction,
            int? aggregatedSclValue,
            HeimdallModule? missingModules,
            HeimdallAggregatedResult aggregatedEmailResult,
            IReadOnlyCollection<HeimdallResult> emailResults,
            HeimdallAggregatedResult aggregatedAttachmentResult,
            IReadOnlyCollection<HeimdallAttachmentResult> attachmentResults,
            HeimdallAggregatedResult aggregatedUrlResult,
            IReadOnlyCollection<HeimdallUrlResult> urlResults,
            string error) : base(error)
        {
            AggregatedAction = aggregatedAction;
            AggregatedSclValue = aggregatedSclValue;
            MissingModules = missingModules;
            AggregatedEmailResult = aggregatedEmailResult;
            EmailResults = emailResults;
            AggregatedAttachmentResult = aggregatedAttachmentResult;
            AttachmentResults = attachmentResults;
            AggregatedUrlResult = aggregatedUrlResult;
            UrlResults = urlResults;
        }
    }
}
