using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarebex.EvdaDor.UI.Collections
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Adds the items one by one; with checkForDuplicates, items already contained are skipped.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> itemsToAdd, bool checkForDuplicates = false)
        {
            if (itemsToAdd == null)
            {
                throw new ArgumentNullException(nameof(itemsToAdd));
            }

            foreach (T item in itemsToAdd)
            {
                if (!checkForDuplicates || !collection.Contains(item))
                {
                    collection.Add(item);
                }
            }
        }

        /// <summary>
        /// Adds the element unless it is already contained; returns whether it was added.
        /// </summary>
        public static bool TryAdd<T>(this ICollection<T> collection, T element)
        {
            if (collection.Contains(element))
            {
                return false;
            }

            collection.Add(element);
            return true;
        }

        /// <summary>
        /// Removes every item that matches the predicate and returns the removed items.
        /// </summary>
        public static IReadOnlyList<T> RemoveAll<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            T[] removed = collection.Where(predicate).ToArray();
            foreach (T item in removed)
            {
                collection.Remove(item);
            }

            return removed;
        }
    }
}
