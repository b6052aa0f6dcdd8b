/*
 * Backs the exception detail dialog and holds one exception group per item. The view picks a
 * navigation entry, either a whole group or a single description, and SelectedError maps that
 * entry to the description to show. CopyExceptionToClipboard sends the text of every group, joined
 * in item order, to the clipboard.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.Properties;
using Brarebex.EvdaDor.UI.ViewModels;
using Brarebex.EvdaDor.UI.ViewModels.Collections;

#nullable enable

namespace Brarebex.EvdaDor.UI.Errors
{
    public sealed class ExceptionDetailViewModel : SelectableCollectionViewModelBase<ExceptionDescriptionCollectionViewModel>
    {
        public string ErrorMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Tells the caller who bound this viewmodel to switch to a different view .
        /// </summary>
        public MailGatewayViewModelBase? SelectedNavigationItem
        {
            get => GetValue<MailGatewayViewModelBase?>();
            set
            {
                // SelectedError has no storage of its own and is derived from this property, so it
                // is announced whenever SetValue reports a change.
                if (SetValue(value))
                {
                    OnPropertyChanged(() => SelectedError);
                }
            }
        }

        public ExceptionDescriptionViewModel? SelectedError
        {
            get
            {
                // A group yields its root description, a single description yields itself, and
                // anything else, including null, yields null.
                return SelectedNavigationItem switch
                {
                    ExceptionDescriptionCollectionViewModel list => list.RootExceptionDescription,
                    ExceptionDescriptionViewModel item => item,
                    _ => null,
                };
            }
        }

        public ExceptionDetailViewModel(IEnumerable<ExceptionDescriptionCollectionViewModel> exceptions) : base()
        {
            ErrorMessage = Resources.Exception_FormatException_ErrorDetails_Text;
            ClearItemsAndAddRange(exceptions);
        }

        /// <summary>
        /// Nothing to persist; success is always reported.
        /// </summary>
        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }

        public void ShowExceptionDetailDialog()
        {
            ShowItemDialog(this, viewModel => new ExceptionDetailDialog(viewModel), true);
        }

        public void CopyExceptionToClipboard()
        {
            CopyToClipboard(GetExceptionTextForClipboard());
        }

        /// <summary>
        /// Each group's ToString already holds its root and inner texts, so appending the groups
        /// back to back gives the full report.
        /// </summary>
        private string GetExceptionTextForClipboard()
        {
            StringBuilder builder = new StringBuilder();

            foreach (ExceptionDescriptionCollectionViewModel exception in AllItems)
            {
                builder.Append(exception);
            }
            return builder.ToString();
        }
    }
}
