/*
 * Code-behind for the licence agreement dialog, bound to the LicenceAgreementViewModel passed to
 * its constructor.
 */
using System.Windows.Controls;
using Brarebex.EvdaDor.UI.Dialogs;

namespace Brarebex.EvdaDor.Setup.UI.LicenceAgreement
{
    public partial class LicenceAgreementDialog : DialogControl<LicenceAgreementViewModel>
    {
        public LicenceAgreementDialog(LicenceAgreementViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
