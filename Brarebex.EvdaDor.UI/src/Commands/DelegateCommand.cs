/*
 * Three ICommand implementations wrap delegates so that view models can bind controls to methods.
 * A static helper emits a dynamic method that adapts any void event-handler signature into one
 * call that takes an array of the event arguments and the invoker. RealDelegateCommand tells
 * listeners only when RaiseCanExecuteChanged is called. The two DelegateCommand types forward
 * CanExecuteChanged subscriptions to CommandManager.RequerySuggested, so WPF re-queries them on
 * its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using JetBrains.Annotations;
using Brarebex.EvdaDor.UI.Common;

namespace Brarebex.EvdaDor.UI.Commands
{
    public class RealDelegateCommand : ICommand
    {
        /// <summary>
        /// Run by Execute; the constructor rejects null for it.
        /// </summary>
        private readonly Action<object> _Execute;
        /// <summary>
        /// Optional; when null, CanExecute returns true for every parameter.
        /// </summary>
        private readonly Predicate<object> _CanExecute;

        public RealDelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _Execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _CanExecute = canExecute;
        }

        #region ICommand

        public bool CanExecute(object parameter)
        {
            return _CanExecute?.Invoke(parameter) ?? true;
        }

        /// <summary>
        /// Raised only through RaiseCanExecuteChanged, so bound controls keep their enabled state
        /// until that method is called.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }


        #endregion

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Typed variant: the command parameter is cast to T for both the predicate and the action.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Func<T, bool> _Predicate;
        private readonly Action<T> _Action;

        public DelegateCommand([NotNull] Func<T, bool> predicate, [NotNull] Action<T> action)
        {
            _Predicate = predicate;
            _Action = action;
        }

        public DelegateCommand([NotNull] Action<T> action)
        {
            _Predicate = _ => true;
            _Action = action;
        }

        public void Execute(object parameter)
        {
            // A null parameter silently skips the action, so the action never receives null.
            if (parameter != null)
            {
                _Action((T)parameter);
            }
        }

        public bool CanExecute(object parameter)
        {
            // Unlike Execute, a null parameter is passed through here, so for a reference-type T
            // the predicate must accept null.
            return _Predicate((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribing hooks CommandManager.RequerySuggested, so WPF re-evaluates CanExecute
            // after input and focus changes, or when CommandManager.InvalidateRequerySuggested is
            // called.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }

    /// <summary>
    /// Parameterless variant: Execute and CanExecute ignore the command parameter.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Func<bool> _Predicate;
        private readonly Action _Action;

        public DelegateCommand([NotNull] Func<bool> predicate, [NotNull] Action action)
        {
            _Predicate = predicate;
            _Action = action;
        }

        public DelegateCommand([NotNull] Action action)
        {
            _Predicate = () => true;
            _Action = action;
        }

        public void Execute(object parameter)
        {
            _Action();
        }

        public bool CanExecute(object parameter)
        {
            return _Predicate();
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }

    public static class EventHandlerGenerator
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Those types aren't disposable")]
        public static Delegate CreateDelegate([NotNull] Type eventHandlerType, [NotNull] System.Reflection.MethodInfo methodToInvoke, object methodInvoker)
        {
            // Invoke carries the delegate's signature; only void-returning handler types are
            // accepted.
            var invokeMethod = eventHandlerType.GetMethod("Invoke");

            if (invokeMethod.ReturnParameter.ParameterType != typeof(void))
                throw new ApplicationException("Delegate has a return type. This only supports event handlers that are void");

            var parameterInfos = invokeMethod.GetParameters();
            // Slot 0 is the invoker's type, which becomes the bound first argument; the rest
            // mirror the handler, e.g. EventHandler gives [invoker type, object, EventArgs].
            var parameterTypes = new Type[parameterInfos.Length + 1];

            parameterTypes[0] = methodInvoker.GetType();

            for (int parameterIndex = 0; parameterIndex < parameterInfos.Length; parameterIndex++)
            {
                parameterTypes[parameterIndex + 1] = parameterInfos[parameterIndex].ParameterType;
            }

            var eventMethod = new System.Reflection.Emit.DynamicMethod(
                                    "",
                                    null,
                                    parameterTypes,
                                    typeof(EventHandlerGenerator));

            var ilGenerator = eventMethod.GetILGenerator();
            var argsArrayLocal = ilGenerator.DeclareLocal(typeof(object[]));

            // The array is one longer than the handler's parameter list and index 0 stays null, so
            // array index i holds argument i; for EventHandler it is [null, sender, e].
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, parameterInfos.Length + 1);
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Newarr, typeof(object));
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Stloc, argsArrayLocal);

            for (int parameterIndex = 1; parameterIndex < parameterInfos.Length + 1; parameterIndex++)
            {
                ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldloc, argsArrayLocal);
                ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, parameterIndex);
                ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg, parameterIndex);
                ilGenerator.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
            }

            // This stack order makes the array the first argument of methodToInvoke and the
            // invoker its second.
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldloc, argsArrayLocal);
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            ilGenerator.EmitCall(
                System.Reflection.Emit.OpCodes.Call,
                methodToInvoke,
                null);
            // Discards the value methodToInvoke returns, so the emitted body expects that method
            // to return one.
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Pop);
            ilGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);

            // Binding methodInvoker as the first argument yields a delegate with exactly the
            // handler's signature.
            return eventMethod.CreateDelegate(eventHandlerType, methodInvoker);
        }
    }
}
