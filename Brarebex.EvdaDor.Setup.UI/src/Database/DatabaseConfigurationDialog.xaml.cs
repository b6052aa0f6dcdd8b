/*
 * Wizard dialog for editing a database configuration with two pages in order. The Location page is
 * validated by the view model's ValidateAsync for the active page, and the Credentials page by the
 * credentials sub-view model.
 */
using System.Windows;
using System.Windows.Controls;

using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.EvdaDor.Setup.UI.Database
{
	/// <summary>
	/// Interaction logic for DatabaseConfigurationDialog.xaml
	/// </summary>
	public partial class DatabaseConfigurationDialog
	{
		public DatabaseConfigurationDialog(DatabaseConfigurationViewModel viewModel) : base(viewModel, WizardMode.Database)
		{
			InitializeComponent();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		
			// The page name "Location" must match the string tested in
			// DatabaseConfigurationViewModel.ValidateAsync; a different name makes that method
			// return true without validating anything.
			AddPage(
				"Location",
				() => true,
				() => ViewModel.ValidateAsync(ActivePage));

			AddPage(
				"Credentials",
				() => true,
				ViewModel.Credentials.ValidateAsync);
		}
	}
}
