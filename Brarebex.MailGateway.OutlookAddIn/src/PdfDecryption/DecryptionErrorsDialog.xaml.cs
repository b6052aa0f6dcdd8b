using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
    /// <summary>
    /// Interaction logic for DecryptionErrorsDialog.xaml
    /// </summary>
    public partial class DecryptionErrorsDialog : DialogControl<DecryptionErrorsViewModel>
    {
        public DecryptionErrorsDialog(DecryptionErrorsViewModel viewModel) : base(viewModel)
        {
            // Built by DecryptionErrorsViewModel.ShowAddItemDialog through ShowItemDialog.
            InitializeComponent();
        }
    }
}
