/*
 * Holds the per-file results of a PDF decryption run in a selectable list and shows them in a
 * DecryptionErrorsDialog. Nothing is persisted, so saving completes at once with success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;
using Brarebex.EvdaDor.UI.ViewModels.Collections;

namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
    public sealed class DecryptionErrorsViewModel :
        SelectableCollectionViewModelBase<DecryptionResult>
    {
        public DecryptionErrorsViewModel(IEnumerable<DecryptionResult> decryptionResults)
        {
            ClearItemsAndAddRange(decryptionResults);
        }

        public override bool ShowAddItemDialog()
        {
            return ShowItemDialog(this, viewModel => new DecryptionErrorsDialog(viewModel));
        }
        


        public override Task<bool> SaveDataAsync()
        {
            return Task.FromResult(true);
        }
    }
}
