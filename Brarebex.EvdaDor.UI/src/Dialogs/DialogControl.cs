/*
 * Binds DialogBase to a view model: save is enabled only while the view model reports no errors
 * and no async operation is running, and saving is handed to the view model's
 * SaveDataAndCloseDialog.
 */
using System;

using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    public class DialogControl<TViewModel> : DialogBase where TViewModel : MailGatewayViewModelBase
    {

        public TViewModel ViewModel
        {
            get;
        }

        /// <summary>
        /// This constructor leaves ViewModel null, so SaveData throws InvalidOperationException
        /// until a subclass supplies a view model some other way.
        /// </summary>
        public DialogControl()
        {

        }

        protected DialogControl(TViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        protected override bool SaveCanExecute()
        {
            return ViewModel.Errors.Count == 0 && !AsyncOperationRunning;
        }

        protected override void SaveData()
        {
            if (ViewModel is null)
            {
                throw new InvalidOperationException($"{nameof(ViewModel)} is null.");
            }

            ViewModel.SaveDataAndCloseDialog();
        }
    }
}
