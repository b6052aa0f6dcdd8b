/*
 * Adapts an ordinary handler delegate to IWeakEventListener for use with a WPF WeakEventManager,
 * in a generic form for typed event args and a plain EventHandler form. Each listener holds its
 * handler strongly, so the listener itself must be kept referenced for events to keep arriving.
 */
using System;
using System.Windows;

namespace Brarebex.EvdaDor.UI
{
    public class WeakEventListener<TEventArgs> : IWeakEventListener where TEventArgs:EventArgs
    {
        private readonly EventHandler<TEventArgs> _Handler;

        public WeakEventListener(EventHandler<TEventArgs> handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            _Handler = handler;
        }

        #region IWeakEventListener Members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the manager delivers args of another type;
            // returning true reports the event as handled.
            _Handler(sender, (TEventArgs) e);
            return true;
        }

        #endregion
    }

    public class WeakEventListener : IWeakEventListener
    {
        private readonly EventHandler _Handler;

        public WeakEventListener(EventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            _Handler = handler;
        }

        #region IWeakEventListener Members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            _Handler(sender, e);
            return true;
        }

        #endregion
    }
}
