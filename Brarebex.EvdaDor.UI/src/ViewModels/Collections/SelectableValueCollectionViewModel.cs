using System.Collections.Generic;

namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    /// <summary>
    /// For value types; SaveToModel returns null when nothing is selected.
    /// </summary>
    public sealed class SelectableValueCollectionViewModel<T> : SelectableCollectionViewModelBase<T> where T : struct
    {
        public SelectableValueCollectionViewModel(IEnumerable<T> values, T recommendedValue)
        {
            ClearItemsAndAddRange(values);

            foreach (var item in Items)
            {
                // Every item equal to the recommended value is selected, so duplicate values end
                // up with several selected items.
                item.IsSelected = item.Value.Equals(recommendedValue);
            }
        }

        public void LoadFromModel(T value)
        {
            foreach (var item in Items)
            {
                item.IsSelected = item.Value.Equals(value);
            }
        }

        public T? SaveToModel()
        {
            // SelectedItem is default(T) when nothing is selected, so it is read only when some
            // item is selected; otherwise the result is null.
            return SelectedItemCount > 0 ? SelectedItem : (T?)null;
        }
    }
}
