/*
 * Backs the licence agreement step of setup. It exposes the licence text from resources, an
 * Accepted flag that starts false, and two commands. One command opens the agreement in a dialog
 * and sets Accepted from the dialog's result. The other looks up the installation manual's address
 * from a service and opens it in the browser.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;

using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.Setup.UI.LicenceAgreement
{
    public class LicenceAgreementViewModel : MailGatewayViewModelBase
    {
        private readonly ISettingsService _Settings;

        public bool Accepted
        {
            get { return GetValue<bool>(false); }
            set { SetValue(value); }
        }

        public ICommand DownloadInstallationManualCommand { get; }
        public ICommand ShowAgreementCommand { get; }

        public string LicenseText => Resources.LicenceAgreement;

        public LicenceAgreementViewModel(ISettingsService settings)
        {
            _Settings = settings;
            ShowAgreementCommand = new DelegateCommand(ShowAgreementExecuted);
            // The lookup runs through ExecuteOperationAsync. Any exception from the lookup, the
            // template filling or the browser start is caught and shown in an error window, so a
            // failed download never ends the setup.
            DownloadInstallationManualCommand = new DelegateCommand(() =>
            {
                ExecuteOperationAsync(async () =>
                {
                    try
                    {
                        Uri url = await UriExtension.GetLinkFromService(settings.DefaultValues.InstallationManualUriKey, CultureInfo.CurrentUICulture, settings.Bootstrapper.BundleVersion);
                        // The service returns a template; it is filled with the bundle version and
                        // the current UI culture before it is opened.
                        Uri fixedUri = UriExtension.GetUriFromTemplate(url, settings.Bootstrapper.BundleVersion, CultureInfo.CurrentUICulture, true, true);
                        UriExtension.StartInBrowser(fixedUri);
                    }
                    catch (Exception e)
                    {
                        ShowErrorWindow(Resources.LicenceAgreementViewModel_LicenceAgreementViewModel_OpenDocumentationFailedHeadline,
                                        Resources.LicenceAgreementViewModel_LicenceAgreementViewModel_OpenDocumentationFailedMessage, e);
                    }
                });
            });
        }

        private void ShowAgreementExecuted()
        {
            // The dialog is bound to a new instance, so this view model's Accepted changes only
            // through the dialog's result below.
            var vm = new LicenceAgreementViewModel(_Settings);

            Accepted = ShowItemDialog(vm, viewModel => new LicenceAgreementDialog(viewModel), true);
        }

        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }
    }
}
