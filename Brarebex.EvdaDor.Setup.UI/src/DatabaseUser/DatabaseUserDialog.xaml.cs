/*
 * Two-page wizard dialog for editing a database user: a username page and then a password page,
 * each checked by the view model. The pages are registered in OnApplyTemplate, after the base
 * template has been applied.
 */
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.Dialogs;
using System.Windows;
using Brarebex.EvdaDor.UI.ViewModels;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.UI.DatabaseUser
{
    public partial class DatabaseUserDialog : WizardDialogControl<DatabaseUserViewModel>
    {
        public DatabaseUserDialog(DatabaseUserViewModel viewModel) : base(viewModel, WizardMode.SingleSelect)
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The username check runs with error messages enabled.
            AddPage("Username", () => true, () => ViewModel.ValidateUsernameAsync(true));
            AddPage("Password", () => true, ViewModel.ValidatePasswordWithDatabaseCheckAsync);
        }
    }
}
