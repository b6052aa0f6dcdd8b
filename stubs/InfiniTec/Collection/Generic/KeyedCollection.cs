// Replacement for the outside InfiniTec helper library: a keyed collection built from a key selector.
using System;
using System.Collections.Generic;

namespace InfiniTec.Collection.Generic
{
    /// <summary>
    /// Items are found by the key the selector gives; a second item with the same key is refused
    /// with an ArgumentException.
    /// </summary>
    public class KeyedCollection<TKey, TItem> : System.Collections.ObjectModel.KeyedCollection<TKey, TItem>
    {
        private readonly Func<TItem, TKey> _KeySelector;

        public KeyedCollection(Func<TItem, TKey> keySelector, IEqualityComparer<TKey> comparer = null, IEnumerable<TItem> items = null)
            : base(comparer)
        {
            _KeySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));

            if (items != null) AddRange(items);
        }

        public void AddRange(IEnumerable<TItem> items)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));

            foreach (var item in items) Add(item);
        }

        public bool TryGetItem(TKey key, out TItem item)
        {
            // The lookup dictionary is created with the first item.
            if (Dictionary != null) return Dictionary.TryGetValue(key, out item);

            item = default;
            return false;
        }

        public TItem GetOrAdd(TKey key, Func<TKey, TItem> itemFactory)
        {
            if (TryGetItem(key, out var item)) return item;

            item = itemFactory(key);
            Add(item);

            return item;
        }

        protected override TKey GetKeyForItem(TItem item)
        {
            return _KeySelector(item);
        }
    }
}
