/*
 * Extension methods raise PropertyChanged and plain or generic EventHandler delegates, treating a
 * null handler as no subscribers. The overloads taking a property name or a selector expression
 * build PropertyChangedEventArgs and funnel into the overload that checks the arguments and
 * invokes the handler. The selector form gets its name through GetPropertyName. All overloads are
 * marked obsolete in favour of calling Invoke with the null-conditional operator.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.UI.Common
{
    public static class EventHandlerExtension
    {
        #region PropertyChanged

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise([CanBeNull] this PropertyChangedEventHandler eventHandler, [NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // A null handler makes this a no-op; only the arguments are checked.
            eventHandler?.Invoke(sender, e);
        }

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise([CanBeNull] this EventHandler eventHandler, [NotNull] object sender, [NotNull] EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            eventHandler?.Invoke(sender, e);
        }

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise([CanBeNull] this EventHandler eventHandler, [NotNull] object sender)
        {
            // Passes EventArgs.Empty to the overload above.
            Raise(eventHandler, sender, EventArgs.Empty);
        }

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise(
            [CanBeNull] this PropertyChangedEventHandler eventHandler,
            [NotNull] object sender,
            [NotNull] string propertyName)
        {
            // The name is not checked here; a null or empty name reaches PropertyChangedEventArgs,
            // which WPF reads as all properties changed.
            Raise(eventHandler, sender, new PropertyChangedEventArgs(propertyName));
        }

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise<T>(
            [CanBeNull] this PropertyChangedEventHandler eventHandler,
            [NotNull] object sender,
            [NotNull] Expression<Func<T>> propertySelector)
        {
            // The selector must be a property access such as () => Title; otherwise
            // GetPropertyName throws ArgumentException before any handler runs.
            Raise(eventHandler, sender, new PropertyChangedEventArgs(propertySelector.GetPropertyName()));
        }

        #endregion PropertyChanged

        [DebuggerStepThrough]
        [Obsolete("Obsoleted in v14. Use '[EventHandler]?.Invoke(this, [EventArgs] args")]
        public static void Raise<T>([CanBeNull] this EventHandler<T> eventHandler, [NotNull] object sender, [NotNull] T e)
            where T : EventArgs
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            eventHandler?.Invoke(sender, e);
        }
    }
}
