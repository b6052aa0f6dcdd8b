using System;
using System.Collections.Generic;

namespace Brarebex.Collections.Generic
{
    /// <summary>
    /// Provides extension methods for dictionaries.
    /// </summary>
    public static class DictionaryExtension
    {
        /// <summary>
        /// Adds the <paramref name="values"/> to the <paramref name="dictionary"/>.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="values">The values.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> values)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            foreach (var value in values)
                dictionary.Add(value);
        }

        /// <summary>
        /// Adds the <paramref name="values"/> to the lists of the <paramref name="dictionary"/>, creating missing lists.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="values">The key and value pairs.</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, IEnumerable<(TKey, TValue)> values)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            foreach (var (key, value) in values)
            {
                if (!dictionary.TryGetValue(key, out var list))
                {
                    list = new List<TValue>();
                    // The new list is stored before the value is added, so later pairs with the
                    // same key go into this same list.
                    dictionary[key] = list;
                }

                list.Add(value);
            }
        }

        /// <summary>
        /// Gets the value for the <paramref name="key"/> or adds one created by the <paramref name="valueFactory"/>.
        /// </summary>
        /// <param name="source">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="valueFactory">The value factory.</param>
        /// <returns>The existing or added value.</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, Func<TKey, TValue> valueFactory)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (valueFactory == null)
                throw new ArgumentNullException(nameof(valueFactory));

            if (!source.TryGetValue(key, out var value))
            {
                // The factory runs only for a missing key. The Add after it is not atomic with the
                // lookup, so concurrent callers could create two values.
                value = valueFactory(key);
                source.Add(key, value);
            }

            return value;
        }

        /// <summary>
        /// Removes the entry with the <paramref name="key"/> and returns its value.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The removed value.</param>
        /// <returns><c>true</c> if the entry was removed; otherwise <c>false</c>.</returns>
        public static Boolean TryRemove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, out TValue value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            // On a miss, value is left at the default of TValue and the dictionary is not changed.
            if (!dictionary.TryGetValue(key, out value))
                return false;

            dictionary.Remove(key);
            return true;
        }

        /// <summary>
        /// Gets the value for the <paramref name="key"/> or the <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="instance">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static TValue SafeGetValue<TKey, TValue>(this IDictionary<TKey, TValue> instance, TKey key, TValue defaultValue = default)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            // A stored value that equals the default is returned as stored; only a missing key
            // gives defaultValue.
            if (!instance.TryGetValue(key, out var value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// Adds the <paramref name="values"/> to the <paramref name="dictionary"/> using the selectors.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="values">The values.</param>
        /// <param name="keySelector">The key selector.</param>
        /// <param name="valueSelector">The value selector.</param>
        public static void AddRange<TKey, TValue, T>(this IDictionary<TKey, TValue> dictionary, IEnumerable<T> values, Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));
            if (values == null)
                throw new ArgumentNullException(nameof(values));

            foreach (var value in values)
                dictionary.Add(keySelector(value), valueSelector(value));
        }

        /// <summary>
        /// Gets the value for the <paramref name="key"/> or the <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static TValue SafeGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            // This overload for Dictionary lets calls on a concrete Dictionary bind without
            // ambiguity between the IDictionary and IReadOnlyDictionary overloads.
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            if (!dictionary.TryGetValue(key, out var value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// Gets the value for the <paramref name="key"/> or the <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static TValue SafeGet<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            if (!dictionary.TryGetValue(key, out var value))
                return defaultValue;

            return value;
        }

        /// <summary>
        /// Gets the value for the <paramref name="key"/> or the <paramref name="defaultValue"/>.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static TValue SafeGet<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            if (!dictionary.TryGetValue(key, out var value))
                return defaultValue;

            return value;
        }
    }
}
