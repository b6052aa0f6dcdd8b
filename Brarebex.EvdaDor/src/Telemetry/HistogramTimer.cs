using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Brarebex.EvdaDor.Telemetry
{
    /// <summary>
    /// Represents a timer that will be send to the histogram on dispose.
    /// </summary>
    public readonly struct HistogramTimer : IDisposable
    {
        private Stopwatch Stopwatch { get; }
        private StrongBox<TagList> Tags { get; }
        private readonly Action<Stopwatch, TagList> _onDispose;

        /// <summary>
        /// Starts a timer whose elapsed time and tags are handed to <paramref name="onDispose"/>,
        /// e.g. to record them in a histogram.
        /// </summary>
        public HistogramTimer(Action<Stopwatch, TagList> onDispose)
        {
            _onDispose = onDispose ?? throw new ArgumentNullException(nameof(onDispose));
            Tags = new StrongBox<TagList>(new TagList());
            Stopwatch = Stopwatch.StartNew();
        }

        /// <summary>
        /// Sets a tag on this timer and on the current activity.
        /// </summary>
        /// <param name="name">The name of the tag.</param>
        /// <param name="value">The value of the tag.</param>
        public void SetTag(string name, object value)
        {
            // The TagList is kept in a box shared by all copies of this struct, so a tag added
            // through any copy reaches the dispose callback.
            Tags.Value.Add(new KeyValuePair<string, object>(name, value));
            Activity.Current?.AddTag(name, value);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // A default-constructed timer has no callback, so disposing it does nothing instead of
            // throwing.
            _onDispose?.Invoke(Stopwatch, Tags.Value);
        }
    }
}
