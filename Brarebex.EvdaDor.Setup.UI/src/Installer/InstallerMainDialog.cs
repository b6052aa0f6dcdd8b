/*
 * Hosts the installer wizard without navigation buttons and registers its pages, each with a
 * predicate that decides when it is shown and, for most, a validator. It ties window closing and
 * the cancel command to the view model's TryCancel. When ApplyingState changes, it makes WPF
 * re-check commands so that Finish follows the apply progress. Once detection completes, it moves
 * to the first page whose predicate holds.
 */
using System.ComponentModel;

using Brarebex.EvdaDor.UI.Dialogs;
using System.Windows;
using WixToolset.BootstrapperApplicationApi;
using System.Windows.Input;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public partial class InstallerMainDialog : WizardDialogControl<InstallerMainViewModel>
    {
        public InstallerMainDialog(InstallerMainViewModel viewModel) : base(viewModel, WizardMode.WithoutNavigation)
        {
            InitializeComponent();
            viewModel.DialogHandle = this;
            ViewModel.ProgressAndResult.PropertyChanged += (_, args) =>
            {
                if (args.PropertyName == nameof(ProgressAndResultViewModel.ApplyingState))
                {
                    // WPF keeps CanExecute results until commands are requeried, and without this
                    // call Finish could stay disabled after applying ends.
                    CommandManager.InvalidateRequerySuggested();
                }
            };

            Loaded += (_, _) => ViewModel.ProcessDialogLoaded();
            Closing += OnClosing;

            ViewModel.DetectCompleted += (_, _) => ShowFirstVisiblePage();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // The window stays open whenever TryCancel refuses.
            e.Cancel = !ViewModel.TryCancel();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each page is shown only while its predicate holds. NewOrModify covers both a new
            // installation and modification, while Upgrade covers upgrade only. Interactive pages require Full
            // display and an unblocked setup.
            AddPage(nameof(NewOrModify), () => ViewModel.DisplayMode == Display.Full && !ViewModel.IsSetupBlocked && ViewModel.InstallerTask == InstallerTask.Installation && ViewModel.InstallationType is InstallationType.New or InstallationType.Modify, ViewModel.ValidateNewOrModify);
            AddPage(nameof(Upgrade), () => ViewModel.DisplayMode == Display.Full && !ViewModel.IsSetupBlocked && ViewModel.InstallerTask == InstallerTask.Installation && ViewModel.InstallationType == InstallationType.Upgrade, ViewModel.ValidateUpgrade);
            AddPage(nameof(Uninstall), () => ViewModel.DisplayMode == Display.Full && !ViewModel.IsSetupBlocked && ViewModel.InstallerTask == InstallerTask.Uninstall, ViewModel.ValidateUninstall);
            // Acceptance is set in the validator, so once it passes, the !Accepted test fails and
            // the page is no longer shown. For example, a new installation in Full display shows
            // both NewOrModify and Licence until then.
            AddPage(nameof(Licence), () => ViewModel.InstallerTask is not (InstallerTask.Help or InstallerTask.Uninstall) && ViewModel.DisplayMode == Display.Full && ViewModel.ComponentSelection.IsLicenseAgreementRequired && !ViewModel.IsSetupBlocked && !ViewModel.LicenseAgreement.Accepted, () =>
            {
                ViewModel.LicenseAgreement.Accepted = true;
                return ViewModel.ValidateNewOrModify();
            });
            // Unlike the interactive pages, this one also appears in Passive display, and it has
            // no validator.
            AddPage(nameof(SetupBlocked), () => ViewModel.DisplayMode is Display.Full or Display.Passive && ViewModel.IsSetupBlocked);
            AddPage(nameof(Layout), () => ViewModel.InstallerTask == InstallerTask.Layout, ViewModel.ValidateLayout);
            // This page is shown for every task except Help, Uninstall and Layout included, with
            // no display check.
            AddPage(nameof(ProgressAndResult), () => ViewModel.InstallerTask != InstallerTask.Help && !ViewModel.IsSetupBlocked);
            AddPage(nameof(CommandLineReference), () => ViewModel.InstallerTask == InstallerTask.Help);
        }

        protected override bool FinishCanExecute() => base.FinishCanExecute() && ViewModel.ProgressAndResult.ApplyingState != ApplyingState.InProgress;

        /// <summary>
        /// Close raises Closing, so OnClosing asks TryCancel a second time before the window
        /// closes.
        /// </summary>
        protected override void CancelExecuted()
        {
            if (ViewModel.TryCancel())
            {
                Close();
            }
        }
    }
}
