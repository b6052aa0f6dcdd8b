// Replacement for the outside InfiniTec helper library: sequence and dictionary helpers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace InfiniTec.Collection.Generic
{
    public enum TaskExecutionMode
    {
        /// <summary>
        /// All tasks are started before the first one is awaited.
        /// </summary>
        Parallel,
    }

    public static class EnumerableExtension
    {
        /// <summary>
        /// Enumerates the sequence now, always into a new list.
        /// </summary>
        public static IReadOnlyList<T> Execute<T>(this IEnumerable<T> source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            return source.ToList();
        }

        /// <summary>
        /// Returns the source itself when it is already a read-only collection, else a list of it.
        /// </summary>
        public static IReadOnlyCollection<T> MaterializeIfRequired<T>(this IEnumerable<T> source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            return source as IReadOnlyCollection<T> ?? source.ToList();
        }

        public static IReadOnlyCollection<T> MaterializeOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null ? Array.Empty<T>() : source.MaterializeIfRequired();
        }

        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> source)
        {
            return source.Where(item => item != null);
        }

        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        public static IEnumerable<T> AsEnumerable<T>(this T item)
        {
            yield return item;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static string Join<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }

        public static bool TryRemove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryRemove(key, out _);
        }

        /// <summary>
        /// Waits for the task that the selector gives for each item and returns the items.
        /// </summary>
        public static async Task<IReadOnlyCollection<T>> WhenAll<T>(this IEnumerable<T> source, Func<T, Task> selector, TaskExecutionMode executionMode)
        {
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            var items = source.MaterializeIfRequired();
            await Task.WhenAll(items.Select(selector)).ConfigureAwait(false);

            return items;
        }
    }
}
