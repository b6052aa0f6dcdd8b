/*
 * Tracks whether its host has been disposed and, when the DISPOSETRACKER experimental feature is
 * on, where the host was created. Once Dispose has set the flag, EnsureNotDisposed throws and
 * quotes both the creation and the current stack traces. Dispose also suppresses finalization.
 * With the feature on, an instance that is collected without Dispose throws from its finalizer,
 * which exposes the leak.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Brarebex.EvdaDor.IO
{
    /// <summary>
    /// An extremely small helper class to track the disposal of objects.
    /// It is meant to be encapsulated within a host class.
    /// </summary>
    public class DisposeTracker
    {
        /// <summary>
        /// A kill switch for the DisposeTracker.
        /// </summary>
        private static readonly bool IsEnabled = ExperimentalFeature.IsEnabled("DISPOSETRACKER");

        [SuppressMessage("Naming", "CA1304:Specify CultureInfo", Justification = "Used for debugging only.")]
        [SuppressMessage("Naming", "CA1307:Specify StringComparison", Justification = "Used for debugging only.")]
        public DisposeTracker()
        {
            if (!IsEnabled)
            {
                // When the feature is disabled, _CreationStackTrace stays null and messages show
                // an empty creation trace.
                return;
            }

            _CreationStackTrace = Environment.StackTrace;
        }

        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", 
            Justification = "Method is intended to be called in methods that indicate that Dispose() was called more than once")]
        public void EnsureNotDisposed()
        {
            if (!_IsDisposed)
            {
                return;
            }

            throw new ObjectDisposedException("This instance has already been disposed.\nCreation stack trace:\n" + _CreationStackTrace + "\n\nCurrent stack trace:\n" + Environment.StackTrace);
        }

        public void Dispose()
        {
            _IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        ~DisposeTracker()
        {
            if (!IsEnabled)
            {
                return;
            }

            // An exception that escapes a finalizer ends the process, so an undisposed instance
            // stops the run while the feature is on.
            throw new InvalidOperationException("Instance was not property disposed and ended up on the finalization queue.\nCreation stack trace:\n" + _CreationStackTrace);
        }
        
        private string _CreationStackTrace;
        private bool _IsDisposed;
    }
}
