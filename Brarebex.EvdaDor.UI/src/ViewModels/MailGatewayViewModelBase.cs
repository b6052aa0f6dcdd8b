/*
 * Base view model that tracks a busy flag for asynchronous work, collects exceptions in Errors,
 * and keeps per-property validation rules that feed IDataErrorInfo. ExecuteOperationAsync and
 * ExecuteFunctionAsync wrap work between StartAsyncOperation, which sets the flag and clears
 * Errors, and a success or failure stop. Sub view models added through RegisterSubViewModel report
 * their busy flag to this parent through a shared counter. Any change in their Errors rebuilds
 * this instance's Errors from all of them. SaveData runs ValidateDialog, then ValidateDialogAsync,
 * then SaveDataAsync, and calls the success action only when all three return true.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Brarebex.EvdaDor.UI.Collections;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.Errors;
using Brarebex.EvdaDor.UI.MessageBoxWindow;
using Brarebex.EvdaDor.UI.Properties;

// ReSharper disable VirtualMemberCallInConstructor

namespace Brarebex.EvdaDor.UI.ViewModels
{
	/// <summary>
	/// Use this class as view model base for the sake of MVVM pattern.
	/// </summary>
	public abstract class MailGatewayViewModelBase : ViewModel, IDataErrorInfo, IMailGatewayViewModelBase
	{
		/// <summary>
		/// Captured once, when the type is first initialized, on whatever thread that happens on;
		/// SynchronizedInvoke uses it only when no synchronization context was captured.
		/// </summary>
		private static readonly Dispatcher _CurrentDispatcher = Dispatcher.CurrentDispatcher;
		private DialogBase _Dialog;
		/// <summary>
		/// Number of registered sub view models that are currently busy; it is changed with
		/// Interlocked so that the parent's flag switches only on the first start and the last
		/// stop.
		/// </summary>
		private long _PendingAsyncOperationsOnSubViewModels;
		/// <summary>
		/// Static, so the first instance constructed sets it for every later instance of any
		/// derived type; it stays null if that construction ran on a thread without a context.
		/// </summary>
		private static SynchronizationContext _SynchronizationContext;
		/// <summary>
		/// Used as a 0/1 flag with Interlocked.Exchange in GetData to drop overlapping refresh
		/// calls.
		/// </summary>
		private int _IsRefreshRunning;

		public List<IMailGatewayViewModelBase> SubViewModels { get; }

		/// <summary>
		/// Raised when the GetData method finished.
		/// </summary>
		public EventHandler GetDataCompleted;

		protected MailGatewayViewModelBase()
		{
			// Only the first constructed instance fills the shared context; later instances keep
			// it even when they are created on another thread.
			if (_SynchronizationContext == null)
			{
				_SynchronizationContext = SynchronizationContext.Current;
			}

			ShowErrorDetailsCommand = new DelegateCommand(ShowErrorDetails);

			Errors = new AllExceptionsCollectionViewModel();
			SubViewModels = new List<IMailGatewayViewModelBase>();
		}

		public static bool CopyToClipboard(object data)
		{
			// Clipboard failures are caught and shown in a modal error window, so callers get
			// false instead of an exception.
			try
			{
				Clipboard.SetDataObject(data);
				return true;
			}
			catch (Exception e)
			{
				ShowErrorWindow(Resources.MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedHeadline,
								Resources.MailGatewayViewModelBase_CopyToClipboard_CopyToClipboardFailedMessage,
								e);
				return false;
			}
		}

		public ICommand ShowErrorDetailsCommand { get; private set; }

		public AllExceptionsCollectionViewModel Errors { get; }

		public MailGatewayViewModelBase ParentViewModel { get; set; }

		protected void SynchronizedInvoke(Action action)
		{
			if (_SynchronizationContext != null)
			{
				// Send runs the action synchronously, so the caller blocks until the action has
				// finished on the context's thread.
				_SynchronizationContext.Send(_ => action(), null);
				return;
			}

			_CurrentDispatcher.Invoke(action, DispatcherPriority.Normal);
		}

		public bool AsyncOperationRunning
		{
			get { return GetValue<bool>(); }
			private set
			{
				// SetValue returns false when the value is unchanged, so repeated assignments of
				// the same value neither requery commands nor move the parent's counter; the
				// counter changes only on real transitions.
				if (SetValue(value))
				{
					// Makes WPF re-query CanExecute on commands so that bound controls reflect the
					// new busy state.
					CommandManager.InvalidateRequerySuggested();

					if (ParentViewModel != null)
					{
						if (value)
						{
							ParentViewModel.SubViewModelStartedAsyncOperation();
						}
						else
						{
							ParentViewModel.SubViewModelStoppedAsyncOperation();
						}
					}
				}
			}
		}

		string IDataErrorInfo.Error => string.Empty;

		string IDataErrorInfo.this[string columnName]
		{
			get
			{
				// WPF binding calls this for each property name; a name without a registered rule
				// counts as valid and gets an empty string.
				if (_ValidationRules.TryGetValue(columnName, out Func<string> validationRule))
				{
					return validationRule();
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Gets all validation errors found.
		/// </summary>
		/// <returns>List of validation errors or empty string.</returns>
		public IList<string> GetValidationErrors()
		{
			// Runs every registered rule once and keeps only non-empty messages; the list is empty
			// when all rules pass.
			return _ValidationRules.Values
								   .Select(rule => new
								   {
									   rule,
									   error = rule()
								   })
								   .Where(d => !string.IsNullOrEmpty(d.error))
								   .Select(d => d.error)
								   .ToList();
		}

		protected void RegisterValidationRule<T>(System.Linq.Expressions.Expression<Func<T>> propertySelector, Func<string> validationRule)
		{
			// The property name is the dictionary key, so a second registration for the same
			// property replaces the earlier rule.
			_ValidationRules[ExpressionExtension.GetPropertyName(propertySelector)] = validationRule;
		}

		protected void RegisterStringLengthValidation(System.Linq.Expressions.Expression<Func<string>> propertySelector, int maxLength, string description)
		{
			// Compiled once here so that each validation call reads the current property value.
			// Example: with maxLength 10, a 12-character value returns the formatted message,
			// while null counts as length 0 and passes.
			var valueFunc = propertySelector.Compile();

			RegisterValidationRule(propertySelector,
				() => GetLength(valueFunc()) > maxLength ? string.Format(Resources.MailGatewayViewModelBase_RegisterStringLengthValidation_TheFieldExceedsItsMaximumLengt_Message, description, maxLength) : string.Empty);
		}

		protected static int GetLength(string input)
		{
			return input?.Length ?? 0;
		}

		public virtual void ReleaseView()
		{

		}

		private readonly Dictionary<string, Func<string>> _ValidationRules = new Dictionary<string, Func<string>>();

		/// <summary>
		/// Example with two sub view models: the counter goes 0 to 1 and sets busy, then 1 to 2
		/// with no change; stopping goes 2 to 1, then 1 to 0, which clears busy.
		/// </summary>
		private void SubViewModelStartedAsyncOperation()
		{
			if (Interlocked.Increment(ref _PendingAsyncOperationsOnSubViewModels) == 1)
			{
				AsyncOperationRunning = true;
			}
		}

		private void SubViewModelStoppedAsyncOperation()
		{
			if (Interlocked.Decrement(ref _PendingAsyncOperationsOnSubViewModels) == 0)
			{
				AsyncOperationRunning = false;
			}
		}

		private void ShowErrorDetails()
		{
			var viewModel = new ExceptionDetailViewModel(Errors);
			viewModel.ShowExceptionDetailDialog();
		}

		/// <summary>
		/// Besides listing the sub view model, this hooks its Errors into this instance's Errors
		/// and makes this instance the parent that receives its busy changes;
		/// ClearRegisteredSubViewModels undoes both.
		/// </summary>
		protected T RegisterSubViewModel<T>(T subViewModel)
			where T : IMailGatewayViewModelBase
		{
			SubViewModels.Add(subViewModel);

			subViewModel.Errors.CollectionChanged += ErrorsCollectionChanged;

			subViewModel.ParentViewModel = this;

			return subViewModel;
		}

		protected void ClearRegisteredSubViewModels()
		{
			// Unhooks each sub view model before the list is cleared, so removed sub view models
			// no longer rebuild this Errors or report busy changes here.
			SubViewModels.ForEach(entry =>
			{
				entry.Errors.CollectionChanged -= ErrorsCollectionChanged;
				entry.ParentViewModel = null;
			});
			SubViewModels.Clear();
		}

		/// <summary>
		/// Declared async void so UI code can call it without awaiting; any exception from
		/// validation or saving is recorded through StopFailedAsyncOperation instead of escaping.
		/// On success the busy flag is cleared and the item dialog is closed.
		/// </summary>
		public async void SaveDataAndCloseDialog()
		{
			try
			{
				await SaveData(() =>
				{
					StopSuccessfulAsyncOperation();
					CloseItemDialog();
				});
			}
			catch (Exception ex)
			{
				StopFailedAsyncOperation(ex);
			}
		}

		public async Task GetData()
		{
			// Prevent concurrent execution of multiple GetData invocations
			if (Interlocked.Exchange(ref _IsRefreshRunning, 1) == 1)
			{
				return;
			}

			try
			{
				await GetDataAsync();
			}
			finally
			{
				// Both the reset and the event are in finally, so a failing GetDataAsync still
				// allows later refreshes and still raises GetDataCompleted before its exception
				// propagates.
				_IsRefreshRunning = 0;

				GetDataCompleted?.Invoke(this, EventArgs.Empty);
			}
		}

		protected virtual Task GetDataAsync()
		{
			throw new NotImplementedException($"Implement {nameof(GetDataAsync)} before calling {nameof(GetData)} in {GetType()}.");
		}

		public virtual Task<bool> SaveDataAsync()
		{
			throw new NotImplementedException($"Implement {nameof(SaveDataAsync)} before calling {nameof(SaveData)} or {nameof(SaveDataAndCloseDialog)} in {GetType()}.");
		}

		private async Task SaveDataAsyncInternal(Action saveDataSuccessAction)
		{
			// The success action runs only when SaveDataAsync reports true; a false result does
			// nothing further here.
			if (await SaveDataAsync())
			{
				saveDataSuccessAction();
			}
		}

		/// <summary>
		/// Called before a <see cref="DialogBase"/> is closed with "OK" to indicate that data validation fails.
		/// </summary>
		/// <remarks>This validation method executes synchronously in UI thread only.</remarks>
		/// <returns>true, if save operation is allowed; otherwise, false.</returns>
		public virtual bool ValidateDialog()
		{
			return true;
		}

		/// <summary>
		/// Allows derived classes to perform asynchronous validation of dialog data.
		/// </summary>
		/// <returns>true, if save operation is allowed; otherwise, false.</returns>
		public virtual Task<bool> ValidateDialogAsync()
		{
			return Task.FromResult(true);
		}

		protected virtual async Task SaveData(Action saveDataSuccessAction)
		{
			// Synchronous validation runs first, so the asynchronous validation and the save are
			// skipped when it fails; either failure returns without calling the success action.
			if (!ValidateDialog())
			{
				return;
			}
			
			if (!await ValidateDialogAsync())
			{
				return;
			}

			await SaveDataAsyncInternal(saveDataSuccessAction);
		}

		private void ErrorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			SynchronizeSubViewModelErrorsWithErrorCollection();
		}

		private void SynchronizeSubViewModelErrorsWithErrorCollection()
		{
			// Clearing and then rebuilding keeps this collection equal to all sub view models'
			// Errors in registration order; entries added directly here are dropped on the next
			// rebuild.
			Errors.Clear();

			foreach (var subViewModel in SubViewModels)
			{
				Errors.AddRange(subViewModel.Errors, false);
			}
		}

		protected void StopFailedAsyncOperation(Exception ex)
		{
			Errors.Add(new ExceptionDescriptionCollectionViewModel(ex));
			AsyncOperationRunning = false;
		}

		protected void StopFailedAsyncOperation(string message, Exception ex)
		{
			// The custom message becomes the new exception's message, and the original is kept as
			// its inner exception.
			StopFailedAsyncOperation(new Exception(message, ex));
		}

		protected void StopSuccessfulAsyncOperation()
		{
			AsyncOperationRunning = false;
		}

		public virtual bool ShowAddItemDialog()
		{
			throw new NotImplementedException();
		}

		public virtual bool ShowEditItemDialog()
		{
			throw new NotImplementedException();
		}

		protected static bool ShowItemDialog<T>(T viewModel, Func<T, DialogBase> dialogCreator, bool isModal = true)
			where T : MailGatewayViewModelBase
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException(nameof(viewModel));
			}
			if (dialogCreator == null)
			{
				throw new ArgumentNullException(nameof(dialogCreator));
			}

			// The dialog is stored on the view model so that CloseItemDialog can close it later.
			viewModel._Dialog = dialogCreator(viewModel);

			if (isModal)
			{
				// A modal dialog returns its result, with a null result treated as false; a
				// non-modal dialog returns true right after it is shown.
				return viewModel._Dialog.ShowDialog() ?? false;
			}

			viewModel._Dialog.Show();

			return true;
		}

		protected void StartAsyncOperation()
		{
			AsyncOperationRunning = true;

			// Clearing here means the Errors.Any check after the action sees only errors recorded
			// during this operation.
			Errors.Clear();
		}

		protected async Task<bool> ExecuteOperationAsync(Func<Task> action, string customErrorMessage = null, Action successAction = null)
		{
			return await ExecuteOperationAsync(action, exception =>
			{
				// A null, empty or whitespace custom message falls back to recording the raw
				// exception.
				if (!string.IsNullOrWhiteSpace(customErrorMessage))
				{
					StopFailedAsyncOperation(customErrorMessage, exception);
					return;
				}

				StopFailedAsyncOperation(exception);
			}, successAction);
		}

		protected async Task<bool> ExecuteOperationAsync(Func<Task> action, Action<Exception> failureAction, Action successAction = null)
		{
			StartAsyncOperation();
			try
			{
				await action();

				// The busy flag is cleared before the error check; if the action recorded errors
				// without throwing, the result is false and successAction is skipped.
				StopSuccessfulAsyncOperation();

				// A few executions are canceled without raising an exception e.g., confirm dialogs.
				if (Errors.Any())
				{
					return false;
				}

				successAction?.Invoke();

				return true;
			}
			catch (Exception exception)
			{
				// failureAction must clear the busy flag itself; the overload above does so
				// through StopFailedAsyncOperation.
				failureAction(exception);
				return false;
			}
		}

		protected async Task<T> ExecuteFunctionAsync<T>(Func<Task<T>> action)
			where T : class
		{
			StartAsyncOperation();
			try
			{
				// A null return signals a failure or recorded errors, which is why T must be a
				// class.
				var result = await action();

				StopSuccessfulAsyncOperation();

				// A few executions are canceled without raising an exception e.g., confirm dialogs.
				return Errors.Any() ? null : result;
			}
			catch (Exception exception)
			{
				StopFailedAsyncOperation(exception);
				return null;
			}
		}

		public void CloseItemDialog()
		{
			// Throws unless ShowItemDialog created a dialog for this instance.
			if (_Dialog == null)
			{
				throw new InvalidOperationException("Dialog is null.");
			}

			_Dialog.CloseDialog();
		}

		#region Static member functions for Message Boxes

		public static bool ShowDecisionWindow(string headline, string message, string okButtonText)
		{
			// Cancel is the preselected default; the return value is whatever the message box's
			// ShowDialog reports.
			var messageBoxViewModel = new MessageBoxViewModel(MessageBoxType.QuestionMark, headline, message)
									  {
										  ShowCancelButton = true,
										  OkButtonText = okButtonText,
										  DefaultButton = DefaultButton.Cancel
									  };

			return messageBoxViewModel.ShowDialog();
		}

		public static bool ShowWarningWindow(string headline, string message, string okButtonText)
		{
			var messageBoxViewModel = new MessageBoxViewModel(MessageBoxType.Warning, headline, message)
									  {
										  ShowCancelButton = true,
										  OkButtonText = okButtonText,
										  DefaultButton = DefaultButton.Cancel
									  };

			return messageBoxViewModel.ShowDialog();
		}

		public static void ShowInformationWindow(string headline, string message)
		{
			var messageBoxViewModel = new MessageBoxViewModel(MessageBoxType.Information, headline, message)
									  {
										  DefaultButton = DefaultButton.Ok
									  };

			messageBoxViewModel.ShowDialog();
		}

		public static void ShowErrorWindow(string headline, string message, AllExceptionsCollectionViewModel exceptions)
		{
			// A null or empty message falls back to the first error message in the collection.
			var displayMessage = !string.IsNullOrEmpty(message)
				? message
				: exceptions.FirstErrorMessage;

			var messageBoxViewModel = new MessageBoxViewModel(MessageBoxType.Error, headline, displayMessage, exceptions)
			{
				DefaultButton = DefaultButton.Ok
			};

			messageBoxViewModel.ShowDialog();
		}

		public static void ShowErrorWindow(string headline, string message, Exception exception)
		{
			var exceptions = new AllExceptionsCollectionViewModel
							 {
								 new ExceptionDescriptionCollectionViewModel(exception)
							 };

			ShowErrorWindow(headline, message, exceptions);
		}

		public static void ShowErrorWindow(string headline, string message, IEnumerable<Exception> exceptions)
		{
			var exceptionCollection = new AllExceptionsCollectionViewModel();
			exceptionCollection.AddRange(exceptions.Select(entry => new ExceptionDescriptionCollectionViewModel(entry)), false);

			ShowErrorWindow(headline, message, exceptionCollection);
		}

		public static void ShowErrorWindow(string headline, string message, bool showModal = true)
		{
			var messageBoxViewModel = new MessageBoxViewModel(MessageBoxType.Error, headline, message)
									  {
										  DefaultButton = DefaultButton.Ok
									  };

			// In non-modal mode the window is shown and the method returns without waiting for the
			// user.
			if (showModal)
			{
				messageBoxViewModel.ShowDialog();
			}
			else
			{
				messageBoxViewModel.Show();
			}
		}

		protected static void ShowValidationErrors(IEnumerable<string> validationErrors)
		{
			validationErrors = EnumerableExtension.MaterializeIfRequired(validationErrors);

			// An empty sequence shows no window; otherwise each error becomes one line ending in
			// CRLF inside a single message box.
			if (validationErrors.Any())
			{
				var messageText = new System.Text.StringBuilder();

				foreach (string validationError in validationErrors)
				{
					messageText.Append(validationError + "\r\n");
				}

				MessageBoxViewModel messageBox = new MessageBoxViewModel(MessageBoxType.Error, Resources.ShowValidationErrors_InputInvalidHeadline, messageText.ToString());

				messageBox.ShowDialog();
			}
		}

		#endregion
	}
}
