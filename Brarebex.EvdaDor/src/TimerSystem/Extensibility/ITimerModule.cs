/*
 * A timer module run through Execute, with optional Interval and AbsoluteStartTime values.
 */
using System;

namespace Brarebex.EvdaDor.TimerSystem.Extensibility
{
    public interface ITimerModule
    {
        void Execute();

        TimeSpan? Interval { get; }

        TimeSpan? AbsoluteStartTime { get; }
    }
}
