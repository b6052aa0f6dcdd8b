using Brarebex.EvdaDor.UI.ViewModels.Collections;

namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <seealso cref="Brarebex.EvdaDor.UI.ViewModels.Collections.SelectableCollectionViewModelBase{T}" />
    public abstract class OutlookAddInSelectableCollectionViewModel<T> : SelectableCollectionViewModelBase<T>
    {
    }
}
