using InfiniTec.Collection.Generic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace Brarebex.Collections.Generic
{
    /// <summary>
    /// Provides extension methods for collections.
    /// </summary>
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds the <paramref name="itemsToAdd"/> to the <paramref name="collection"/>.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="itemsToAdd">The items to add.</param>
        /// <param name="checkForDuplicates">If set to <c>true</c>, items already contained in the collection are skipped.</param>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> itemsToAdd, Boolean checkForDuplicates = false)
        {
            if (itemsToAdd == null)
                throw new ArgumentNullException(nameof(itemsToAdd));

            foreach (var item in itemsToAdd)
            {
                // When duplicates are checked, each Contains also sees items added earlier in this
                // loop, so repeats within itemsToAdd are skipped too; this makes the loop
                // quadratic for list-backed collections.
                if (!checkForDuplicates || !collection.Contains(item))
                    collection.Add(item);
            }
        }

        /// <summary>
        /// Replaces the content of the <paramref name="collection"/> with the <paramref name="itemsToAdd"/>.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="itemsToAdd">The items to add.</param>
        /// <param name="checkForDuplicates">If set to <c>true</c>, duplicate items are skipped.</param>
        public static void Replace<T>(this ICollection<T> collection, IEnumerable<T> itemsToAdd, Boolean checkForDuplicates = false)
        {
            // The items are materialized before the Clear, so a lazy sequence built on this same
            // collection is still read from its old contents.
            itemsToAdd = itemsToAdd.MaterializeIfRequired();
            collection.Clear();
            collection.AddRange(itemsToAdd, checkForDuplicates);
        }

        /// <summary>
        /// Determines whether the collection contains at least one item.
        /// </summary>
        /// <param name="items">The items.</param>
        [DebuggerStepThrough]
        public static Boolean IsNotNullOrEmpty<T>(this ICollection<T> items)
        {
            return items != null && items.Count != 0;
        }

        /// <summary>
        /// Determines whether the collection is <c>null</c> or empty.
        /// </summary>
        /// <param name="items">The items.</param>
        [DebuggerStepThrough]
        public static Boolean IsNullOrEmpty<T>(this ICollection<T> items)
        {
            return items == null || items.Count == 0;
        }

        /// <summary>
        /// Adds the <paramref name="element"/> if it is not yet contained in the <paramref name="collection"/>.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if the element was added; otherwise <c>false</c>.</returns>
        public static Boolean TryAdd<T>(this ICollection<T> collection, T element)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));

            if (!collection.Contains(element))
            {
                collection.Add(element);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the <paramref name="element"/> if it is contained in the <paramref name="collection"/>.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if the element was removed; otherwise <c>false</c>.</returns>
        public static Boolean TryRemove<T>(this ICollection<T> collection, T element)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));

            if (collection.Contains(element))
            {
                collection.Remove(element);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all <paramref name="itemsToDelete"/> from the <paramref name="items"/>.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="itemsToDelete">The items to delete.</param>
        public static void RemoveAll<T>(this ICollection<T> items, IEnumerable<T> itemsToDelete)
        {
            if (itemsToDelete == null)
                throw new ArgumentNullException(nameof(itemsToDelete));

            // Remove returns false for items that are absent, so items not in the collection are
            // ignored; each call removes only one occurrence.
            foreach (var item in itemsToDelete)
                items.Remove(item);
        }

        /// <summary>
        /// Removes all items matching the <paramref name="predicate"/>.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="predicate">The predicate.</param>
        public static void Remove<T>(this ICollection<T> items, Func<T, Boolean> predicate)
        {
            // Execute materializes the matches first, so the collection is not changed while Where
            // is still enumerating it.
            items.RemoveAll(items.Where(predicate).Execute());
        }

        /// <summary>
        /// Removes and returns the last item of the collection.
        /// </summary>
        /// <param name="colletion">The collection.</param>
        /// <returns>The removed item.</returns>
        public static T Pop<T>(this ObservableCollection<T> colletion)
        {
            if (colletion == null)
                throw new ArgumentNullException(nameof(colletion));

            // An empty collection gives index -1 here, and the indexer throws instead of returning
            // a default.
            var item = colletion[colletion.Count - 1];
            colletion.RemoveAt(colletion.Count - 1);
            return item;
        }

        /// <summary>
        /// Inserts the <paramref name="entry"/> into the sorted list if it does not exist yet.
        /// </summary>
        /// <param name="items">The sorted items.</param>
        /// <param name="entry">The entry.</param>
        /// <param name="comparer">The comparer.</param>
        /// <returns><c>true</c> if the entry was inserted; otherwise <c>false</c>.</returns>
        public static Boolean AddIfNotExists<T>(this List<T> items, T entry, IComparer<T> comparer = null)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));

            if (comparer == null)
                comparer = Comparer<T>.Default;

            // BinarySearch gives a correct result only if the list is already sorted by this same
            // comparer; equal entries count as existing.
            var index = items.BinarySearch(entry, comparer);
            if (index < 0)
            {
                // A negative result is the bitwise complement of the insertion point. For example,
                // -3 means insert at index 2, which keeps the list sorted.
                items.Insert(~index, entry);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts the <paramref name="entries"/> into the sorted list if they do not exist yet.
        /// </summary>
        /// <param name="items">The sorted items.</param>
        /// <param name="entries">The entries.</param>
        /// <param name="comparer">The comparer.</param>
        /// <returns><c>true</c> if at least one entry was inserted; otherwise <c>false</c>.</returns>
        public static Boolean AddIfNotExists<T>(this List<T> items, IEnumerable<T> entries, IComparer<T> comparer = null)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            if (entries == null)
                throw new ArgumentNullException(nameof(entries));

            if (comparer == null)
                comparer = Comparer<T>.Default;

            var added = false;
            foreach (var entry in entries)
            {
                // The same comparer is passed through, so the list stays sorted, and duplicates
                // within entries are inserted only once.
                if (items.AddIfNotExists(entry, comparer))
                    added = true;
            }

            return added;
        }
    }
}
