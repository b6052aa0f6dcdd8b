using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Telemetry
{
    /// <summary>
    /// Represents a timer that will be send to the histogram on dispose.
    /// </summary>
    public readonly struct HistogramTimer : IDisposable
    {
        private Stopwatch Stopwatch { get; }
        private TagList Tags { get; }
        private readonly Action<Stopwatch, TagList> _onDispose;

        /// <summary>
        /// Sets a tag on this timer and on the current activity.
        /// </summary>
        /// <param name="name">The name of the tag.</param>
        /// <param name="value">The value of the tag.</param>
        public void SetTag(string name, object value)
        {
            // Tags is read from a get-only property on a readonly struct, so a value-type TagList
            // may be added to through a copy; check that added tags actually reach the dispose
            // callback.
            Tags.Add(new KeyValuePair<string, object>(name, value));
            Activity.Current?.AddTag(name, value);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // A default-constructed timer has no callback, so disposing it does nothing instead of
            // throwing.
            _onDispose?.Invoke(Stopwatch, Tags);
        }
    }
}
