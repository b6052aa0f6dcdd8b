using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public class DatabaseIssueViewModel : MailGatewayViewModelBase
    {
        public DatabaseConfigurationViewModel DatabaseConfiguration { get; }
        public readonly ObservableCollection<(string DatabaseName, UpdateBlockType UpdateBlock)> UpdateBlocks = new ObservableCollection<(string, UpdateBlockType)>();

        public bool AreAdminCredentialsRequired => UpdateBlocks.Any(e => e.Item2 == UpdateBlockType.AdminCredentialsRequired);

        public ICommand ModifyCommand { get; }

        public DatabaseIssueViewModel(DatabaseConfigurationViewModel viewModel)
        {
            UpdateBlocks.CollectionChanged += (_, _) => OnPropertyChanged(() => AreAdminCredentialsRequired);
            DatabaseConfiguration = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            ModifyCommand = new DelegateCommand(() =>
            {
                // The new credentials can lead to a property update for adminCredentialsRequired, which would lead to an update for this hyperlink button.
                // Because closing the password dialog will lead to UI refresh.
                // So we have to add a workaround to prevent triggering automatic checks before the Ui is refreshed.
                // Otherwise, a dialog validation error would occur because a task changes the dialog mode.

                var copy = DatabaseConfiguration.Clone();
                copy.Credentials.AdminUser.ChangeUserCommand.Execute(null);

                DatabaseConfiguration.Credentials.UpdateFrom(copy.Credentials);
                UpdateBlockStatus();
            });
        }

        private void UpdateBlockStatus()
        {
            UpdateBlocks.Replace(DatabaseConfiguration.Credentials.AdminUser.UpdateBlocks, false);
            OnPropertyChanged(() => AreAdminCredentialsRequired);
        }

        public async Task TestAdminCredentialsForMajorUpgradeAsync()
        {
            await DatabaseConfiguration.TestAdminCredentialsForMajorUpgradeAsync();
            UpdateBlockStatus();
        }
    }
}
