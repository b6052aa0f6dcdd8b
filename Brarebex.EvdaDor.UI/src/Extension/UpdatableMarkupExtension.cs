using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

#nullable enable

namespace Brarebex.EvdaDor.UI.Extension
{
    /// <summary>
    /// Markup extension that stores a reference to its target. It supports updating its value and thread switching.
    /// </summary>
    public abstract class UpdatableMarkupExtension : MarkupExtension
    {
        /// <summary>
        /// Either a DependencyProperty or a PropertyInfo, depending on the kind of target;
        /// UpdateValue casts it to match TargetObject.
        /// </summary>
        private object? _TargetProperty;

        protected object? TargetObject { get; set; }

        /// <summary>
        /// Markup extension inheritors must implement this method instead of MarkupExtension.ProvideValue().
        /// </summary>
        /// <param name="serviceProvider">The service provider that is passed into MarkupExtension.ProvideValue().</param>
        /// <returns>The object value that is passed into MarkupExtension.ProvideValue().</returns>
        protected abstract object ProvideValueInternal(IServiceProvider serviceProvider);

        /// <summary>
        /// Do not override this method. Instead, override ProvideValueInternal(IServiceProvider serviceProvider).
        /// </summary>
        public sealed override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The provider may not offer a target, for example outside XAML loading; TargetObject
            // then stays as it was and UpdateValue does nothing.
            IProvideValueTarget? provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget is not null)
            {
                TargetObject = provideValueTarget.TargetObject;
                _TargetProperty = provideValueTarget.TargetProperty;
            }

            // The target is captured before the subclass runs, so ProvideValueInternal may already
            // call UpdateValue.
            return ProvideValueInternal(serviceProvider);
        }

        /// <summary>
        /// Updates a value of the provided object.
        /// </summary>
        /// <param name="value">The value to update with</param>
        protected void UpdateValue(object? value)
        {
            // Can only update when there is a target object.
            if (this.TargetObject is not null)
            {
                // getting the target property
                if (this.TargetObject is DependencyObject obj)
                {
                    // A DependencyObject target implies the property is a DependencyProperty; any
                    // other property type makes this cast throw.
                    DependencyProperty prop = (DependencyProperty)this._TargetProperty!;

                    // The value is captured in a closure, so a deferred call still writes the
                    // value passed in now.
                    Action action = () => obj.SetValue(prop, value);

                    // DependencyObject may only be written on its owning thread; other threads
                    // queue the write at Background priority, so it runs later.
                    if (obj.CheckAccess())
                    {
                        // if having access to change DependencyProperty directly - do it here
                        action.Invoke();
                    }
                    else
                    {
                        // otherwise switching the context to the right one
                        obj.Dispatcher.BeginInvoke(action, DispatcherPriority.Background, Array.Empty<object>());
                    }
                }
                else
                {
                    // A target that is not a DependencyObject is expected to expose a CLR
                    // property; any other property object makes this cast throw.
                    PropertyInfo prop = (PropertyInfo)this._TargetProperty!;
                    Action updateAction = () => prop.SetValue(this.TargetObject, value, null);

                    // FromThread returns null when the calling thread has no dispatcher, so the
                    // later branches handle such threads.
                    Dispatcher? currentDispatcher = Dispatcher.FromThread(Thread.CurrentThread);
                    if (currentDispatcher?.CheckAccess() ?? false)
                    {
                        // updating through the dispatcher of the current thread
                        currentDispatcher.BeginInvoke(updateAction, DispatcherPriority.Background, Array.Empty<object>());
                    }
                    else if (SynchronizationContext.Current is not null)
                    {
                        // preferred backup: SynchronizationContext
                        SynchronizationContext.Current.Post((object? state) => updateAction.Invoke(), null);
                    }
                    else
                    {
                        // last backup: invoke the action directly
                        updateAction.Invoke();
                    }
                }
            }
        }
    }
}
