using System;
using System.Windows;
using System.Windows.Controls;

using JetBrains.Annotations;

using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.UI.Dialogs
{
    /// <summary>
    ///     Defines a wizard for Tab Dialog.
    /// </summary>
    [PublicAPI]
    [TemplatePart(Name = "PART_Tabs", Type = typeof(TabControl))]
    public class WizardDialogControl<TViewModel> : WizardBase
        where TViewModel : MailGatewayViewModelBase
    {
        /// <summary>
        ///     Gets the view model.
        /// </summary>
        public TViewModel ViewModel { get; }

        /// <summary>
        ///     DO NOT USE THIS CONSTRUCTOR! This constructor only present for design view.
        ///     NEVER USE IT! Use the constructor with the <typeparamref name="TViewModel" /> parameter!
        /// </summary>
        public WizardDialogControl() : base(WizardMode.TabControl)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="WizardDialogControl{TViewModel}" /> class.
        /// </summary>
        protected WizardDialogControl([NotNull] TViewModel viewModel, WizardMode mode) : base(mode)
        {
            // The parameterless constructor is the only way ViewModel can stay null.
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        /// <summary>
        ///     Returns a value indicating whether the <see cref="WizardBase.BackCommand" /> can be executed.
        /// </summary>
        protected override bool BackCanExecute() => !IsFirstPageDisplayed && !AsyncOperationRunning && (ViewModel.Errors.Count == 0);

        /// <summary>
        ///     Returns a value indicating whether the <see cref="DialogBase.SaveCommand" /> can be executed.
        /// </summary>
        /// <returns></returns>
        protected override bool SaveCanExecute() => (ViewModel.Errors.Count == 0) && !AsyncOperationRunning;

        /// <summary>
        ///     Saves the data.
        /// </summary>
        protected sealed override void SaveData()
        {
            // True only for an instance built with the parameterless constructor.
            if (ViewModel == null)
            {
                throw new InvalidOperationException("ViewModel is null.");
            }

            // Called only after the Finish validation passed.
            ViewModel.SaveDataAndCloseDialog();
        }
    }
}
