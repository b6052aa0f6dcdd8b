/*
 * Abstract WPF window that provides a templated dialog frame: its dependency properties drive the
 * header image, button texts, button visibility and a busy banner, and three commands drive save,
 * cancel and copy-to-clipboard. Save first awaits ValidateAsync and calls the abstract SaveData
 * only when validation returns true. Cancel and CloseDialog end a modal dialog through
 * DialogResult and close a modeless one with Close. Setting AsyncOperationRunning through its CLR
 * property makes WPF re-evaluate command CanExecute. The constructor wires the commands and sets
 * the owner, icon, language and default texts.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    /// <summary>
    /// Declares that the control template is expected to provide a cancel and a save button under
    /// these names.
    /// </summary>
    [TemplatePart(Name = "PART_CancelButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_SaveButton", Type = typeof(Button))]
    public abstract class DialogBase : Window
    {
        /// <summary>
        /// A change to this value also replaces the window Icon through OnImageSourceChanged, so it
        /// overrides the icon set in the constructor.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(DialogBase), new PropertyMetadata(null, OnImageSourceChanged));
        public static readonly DependencyProperty IsDialogSizeFixedProperty = DependencyProperty.Register(nameof(IsDialogSizeFixed), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty AsyncOperationRunningProperty = DependencyProperty.Register(nameof(AsyncOperationRunning), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(nameof(Mode), typeof(WizardMode), typeof(DialogBase));
        public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(nameof(CancelButtonText), typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty SaveButtonTextProperty = DependencyProperty.Register(nameof(SaveButtonText), typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty SaveButtonIconProperty = DependencyProperty.Register(nameof(SaveButtonIcon), typeof(ImageSource), typeof(DialogBase));
        public static readonly DependencyProperty AsyncOperationBannerTextProperty = DependencyProperty.Register(nameof(AsyncOperationBannerText), typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register(nameof(ShowHeader), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty ShowSaveButtonProperty = DependencyProperty.Register(nameof(ShowSaveButton), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty ShowBackButtonProperty = DependencyProperty.Register(nameof(ShowBackButton), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty ShowCancelButtonProperty = DependencyProperty.Register(nameof(ShowCancelButton), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty ShowCopyToClipboardProperty = DependencyProperty.Register(nameof(ShowCopyToClipboard), typeof(bool), typeof(DialogBase));
        public static readonly DependencyProperty CopyToClipboardTextProperty = DependencyProperty.Register(nameof(CopyToClipboardText), typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty NextButtonTextProperty = DependencyProperty.Register(nameof(NextButtonText), typeof(string), typeof(DialogBase));

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public bool IsDialogSizeFixed
        {
            get => (bool)GetValue(IsDialogSizeFixedProperty);
            set => SetValue(IsDialogSizeFixedProperty, value);
        }

        public bool AsyncOperationRunning
        {
            get => (bool)GetValue(AsyncOperationRunningProperty);
            // Only assignments through this setter trigger the requery; a SetValue or binding on
            // AsyncOperationRunningProperty does not reach this code. The requery matters because
            // DialogControl's SaveCanExecute reads this flag.
            set
            {
                SetValue(AsyncOperationRunningProperty, value);
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public WizardMode Mode
        {
            get => (WizardMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        public string CancelButtonText
        {
            get => (string)GetValue(CancelButtonTextProperty);
            set => SetValue(CancelButtonTextProperty, value);
        }
        public string SaveButtonText
        {
            get => (string)GetValue(SaveButtonTextProperty);
            set => SetValue(SaveButtonTextProperty, value);
        }

        public ImageSource SaveButtonIcon
        {
            get => (ImageSource)GetValue(SaveButtonIconProperty);
            set => SetValue(SaveButtonIconProperty, value);
        }

        public string AsyncOperationBannerText
        {
            get => (string)GetValue(AsyncOperationBannerTextProperty);
            set => SetValue(AsyncOperationBannerTextProperty, value);
        }

        public bool ShowHeader
        {
            get => (bool)GetValue(ShowHeaderProperty);
            set => SetValue(ShowHeaderProperty, value);
        }

        public bool ShowSaveButton
        {
            get => (bool)GetValue(ShowSaveButtonProperty);
            set => SetValue(ShowSaveButtonProperty, value);
        }

        public bool ShowBackButton
        {
            get => (bool)GetValue(ShowBackButtonProperty);
            set => SetValue(ShowBackButtonProperty, value);
        }

        public bool ShowCancelButton
        {
            get => (bool)GetValue(ShowCancelButtonProperty);
            set => SetValue(ShowCancelButtonProperty, value);
        }

        public bool ShowCopyToClipboard
        {
            get => (bool)GetValue(ShowCopyToClipboardProperty);
            set => SetValue(ShowCopyToClipboardProperty, value);
        }

        public string CopyToClipboardText
        {
            get => (string)GetValue(CopyToClipboardTextProperty);
            set => SetValue(CopyToClipboardTextProperty, value);
        }

        public string NextButtonText
        {
            get => (string)GetValue(NextButtonTextProperty);
            set => SetValue(NextButtonTextProperty, value);
        }

        public ICommand SaveCommand
        {
            get;
        }

        public ICommand CancelCommand
        {
            get;
        }
        public ICommand CopyToClipboardCommand
        {
            get;
        }
        /// <summary>
        /// Sets the default style key to DialogBase, so subclasses pick up the DialogBase theme
        /// style unless they override the key themselves.
        /// </summary>
        static DialogBase()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogBase), new FrameworkPropertyMetadata(typeof(DialogBase)));
        }

        protected DialogBase()
        {
            // Save and cancel get CanExecute callbacks, so overriding SaveCanExecute or
            // CancelCanExecute controls whether the buttons are enabled; the copy command is
            // created without one.
            SaveCommand = new DelegateCommand(SaveCanExecute, SaveExecutedAsync);
            CancelCommand = new DelegateCommand(CancelCanExecute, CancelExecuted);
            CopyToClipboardCommand = new DelegateCommand(CopyToClipboardExecuted);

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            AsyncOperationBannerText = Properties.Resources.DialogControl_AsyncOperationBannerStandardText;
            // WPF uses Language when formatting bound values, and it defaults to en-US, so this
            // makes dates and numbers follow the current culture.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            // Pack URI to an icon resource compiled into this assembly; it serves as the window
            // icon until ImageSource is set.
            var uri = new Uri("pack://application:,,,/Brarebex.EvdaDor.UI;component/Resources/EvdaDor.ico");
            Icon = uri.ToImageSource();
            CopyToClipboardText = Properties.Resources.DialogControl_CopyToClipboardText;

            this.SetOwner();
        }

        /// <summary>
        /// Called to check for an button enabled state.
        /// </summary>
        /// <returns>true if command can be executed, otherwise false.</returns>
        protected virtual bool CancelCanExecute()
        {
            return true;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        /// <summary>
        /// don't run the base method otherwise a new Window openes too.
        /// </summary>
        protected virtual void CopyToClipboardExecuted()
        {
            // Any subclass whose copy command can be invoked must override this without calling
            // base, or invoking the command throws.
            throw new InvalidOperationException($"Do not call base of '{nameof(CopyToClipboardExecuted)}'.");
        }

        /// <summary>
        /// For a modal dialog, setting DialogResult to false closes the window and makes ShowDialog
        /// return false. A modeless window cannot take a DialogResult, so it is closed directly.
        /// </summary>
        protected virtual void CancelExecuted()
        {
            if (this.IsModal())
            {
                DialogResult = false;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// The default accepts everything. An override can run asynchronous checks and return false
        /// to keep the dialog open without saving.
        /// </summary>
        protected virtual Task<bool> ValidateAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Because this is async void, no caller awaits it, so an exception from ValidateAsync or
        /// SaveData is raised on the dispatcher instead of being returned to the command.
        /// </summary>
        private async void SaveExecutedAsync()
        {
            if (await ValidateAsync())
            {
                SaveData();
            }
        }

        /// <summary>
        /// This runs only after ValidateAsync returned true, and SaveExecutedAsync does not close
        /// the window afterwards. Closing is left to the implementation; DialogControl hands it to
        /// the view model's SaveDataAndCloseDialog.
        /// </summary>
        protected abstract void SaveData();

        protected virtual bool SaveCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Copies the new ImageSource into the window Icon; a null value clears the Icon.
        /// </summary>
        private static void OnImageSourceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            DialogBase dialogControl = (DialogBase)dependencyObject;

            dialogControl.Icon = (ImageSource)args.NewValue;
        }

        /// <summary>
        /// Ends the dialog as a success. In a modal dialog, DialogResult becomes true only if
        /// nothing has set it yet, so an earlier false is kept. A modeless window is simply closed.
        /// </summary>
        public void CloseDialog()
        {
            if (this.IsModal())
            {
                if (!this.DialogResult.HasValue)
                {
                    DialogResult = true;
                }
            }
            else
            {
                Close();
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The class declares this event without listing INotifyPropertyChanged among its
        /// interfaces, so only code that subscribes to the event directly receives these
        /// notifications.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Takes a lambda such as () =&gt; SomeProperty and raises PropertyChanged with the name
        /// ExpressionExtension.GetPropertyName returns for it.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertySelector)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(ExpressionExtension.GetPropertyName(propertySelector)));
        }

        #endregion
    }
}
