/*
 * Immutable summary of one result group as an action plus an optional Scl value; the JSON
 * constructor lets Newtonsoft.Json rebuild this readonly struct.
 */
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public readonly struct HeimdallAggregatedResult
    {
        public HeimdallActionType Action { get; }
        public int? SclValue { get; }

        [JsonConstructor]
        public HeimdallAggregatedResult(HeimdallActionType action, int? sclValue)
        {
            Action = action;
            SclValue = sclValue;
        }
    }
}
