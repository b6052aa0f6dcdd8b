/*
 * Filters selectable sequences down to their selected entries, returning a new list on each call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brarebex.EvdaDor.UI.ViewModels.Collections
{
    public static class SelectableCollectionExtensions
    {
        public static List<SelectableItem<T>> GetSelectedItems<T>(this IEnumerable<SelectableItem<T>> selectableItems)
        {
            // A null sequence yields an empty list.
            return selectableItems?.Where(selectableItem => selectableItem.IsSelected).ToList() ?? new List<SelectableItem<T>>();
        }

        public static List<T> GetSelectedItems<T>(this IEnumerable<T> selectableItems) where T : ISelectable
        {
            // Covers any element type that carries its own IsSelected flag.
            return selectableItems.Where(selectableItem => selectableItem.IsSelected).ToList();
        }
    }
}
