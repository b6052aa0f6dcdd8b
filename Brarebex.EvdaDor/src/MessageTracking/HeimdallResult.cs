/*
 * Describes one finding as an immutable record: a reason id and variant, a category, names and
 * descriptions in the De and En variants, and a recommended action with an optional Scl value. The
 * constructor assigns every argument unchanged and checks none of them for null.
 */
namespace Brarebex.EvdaDor.MessageTracking
{
    public class HeimdallResult
    {
        public string ReasonId { get; }
        public string Variant { get; }
        public HeimdallCategoryType Category { get; }
        public string ReasonNameDe { get; }
        public string ReasonNameEn { get; }
        public string ReasonDescriptionDe { get; }
        public string ReasonDescriptionEn { get; }
        public HeimdallActionType RecommendedAction { get; }
        /// <summary>
        /// Nullable, so a finding can recommend an action without giving an Scl value.
        /// </summary>
        public int? RecommendedSclValue { get; }

        public HeimdallResult(
            string reasonId,
            string variant,
            HeimdallCategoryType category,
            string reasonNameDe,
            string reasonNameEn,
            string reasonDescriptionDe,
            string reasonDescriptionEn,
            HeimdallActionType recommendedAction,
            int? recommendedSclValue)
        {
            ReasonId = reasonId;
            Variant = variant;
            Category = category;
            ReasonNameDe = reasonNameDe;
            ReasonNameEn = reasonNameEn;
            ReasonDescriptionDe = reasonDescriptionDe;
            ReasonDescriptionEn = reasonDescriptionEn;
            RecommendedAction = recommendedAction;
            RecommendedSclValue = recommendedSclValue;
        }
    }
}
