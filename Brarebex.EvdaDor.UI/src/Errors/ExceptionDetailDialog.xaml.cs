/*
 * Dialog for exception details whose clipboard copy, from either the base dialog's copy action or
 * a command, asks the view model to copy all exception text.
 */
using System.Windows.Controls;
using System.Windows.Input;

using Brarebex.EvdaDor.UI.Dialogs;

#nullable enable

namespace Brarebex.EvdaDor.UI.Errors
{
    /// <summary>
    /// Interaction logic for ExceptionDetailDialog.xaml
    /// </summary>
    public sealed partial class ExceptionDetailDialog : DialogControl<ExceptionDetailViewModel>
    {
        public ExceptionDetailDialog(ExceptionDetailViewModel viewModel) : base(viewModel)
        {
            ShowCopyToClipboard = true;
            this.InitializeComponent();
        }

        protected override void CopyToClipboardExecuted()
        {
            ViewModel.CopyExceptionToClipboard();
        }

        /// <summary>
        /// Has the routed-command handler signature, so a command binding can use it; it copies the
        /// same text as CopyToClipboardExecuted.
        /// </summary>
        private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.CopyExceptionToClipboard();
        }
    }
}
