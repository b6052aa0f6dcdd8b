// Replacement for the outside InfiniTec helper library: recurring callbacks on the thread pool.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace InfiniTec.Threading
{
    public static class Dispatcher
    {
        /// <summary>
        /// Keeps the timers of registered callbacks from being collected.
        /// </summary>
        private static readonly ConcurrentDictionary<Timer, bool> _Timers = new ConcurrentDictionary<Timer, bool>();

        /// <summary>
        /// Calls the callback every interval, the first time one interval from now, until it
        /// returns false.
        /// </summary>
        public static void RegisterRecurringCallback(TimeSpan interval, Func<bool> callback)
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));

            Timer timer = null;
            timer = new Timer(_ =>
            {
                if (!callback() && _Timers.TryRemove(timer, out var _)) timer.Dispose();
            }, null, Timeout.InfiniteTimeSpan, interval);

            _Timers[timer] = true;
            timer.Change(interval, interval);
        }
    }
}
