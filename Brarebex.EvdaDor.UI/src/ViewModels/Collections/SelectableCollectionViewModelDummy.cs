/*
 * Concrete subclass without members over object, for places needing a non-abstract instance.
 */
namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public sealed class SelectableCollectionViewModelDummy : SelectableCollectionViewModelBase<object>
    {
    }
}
