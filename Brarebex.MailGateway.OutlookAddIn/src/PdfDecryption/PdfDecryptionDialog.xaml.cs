using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
	/// <summary>
	/// Interaction logic for PdfDecryptionDialog.xaml
	/// </summary>
	public partial class PdfDecryptionDialog : DialogControl<PdfDecryptionViewModel>
	{
		public PdfDecryptionDialog(PdfDecryptionViewModel viewModel) : base(viewModel)
		{
			// The base constructor receives the view model before the XAML is loaded.
			InitializeComponent();
		}
	}
}
