using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.MailGateway.OutlookAddIn.DeMail
{
	/// <summary>
	/// Interaction logic for DeMailSettingsDialog.xaml
	/// </summary>
	public partial class DeMailSettingsDialog : DialogControl<DeMailSettingsViewModel>
	{
		public DeMailSettingsDialog(DeMailSettingsViewModel viewModel) : base(viewModel)
		{
			// The base constructor receives the view model before the XAML is loaded.
			InitializeComponent();
		}
	}
}
