// Replacement for the outside InfiniTec helper library: raising events.
using System;

namespace InfiniTec
{
    public static class EventHandlerExtension
    {
        /// <summary>
        /// Raises the event with empty arguments; an event without handlers is skipped.
        /// </summary>
        public static void Raise(this EventHandler eventHandler, object sender)
        {
            eventHandler?.Invoke(sender, EventArgs.Empty);
        }

        public static void Raise<T>(this EventHandler<T> eventHandler, object sender, T e)
        {
            eventHandler?.Invoke(sender, e);
        }
    }
}
