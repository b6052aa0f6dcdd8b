using System;
using System.Collections.Generic;
using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A typed <see cref="System.Configuration.ConfigurationElementCollection"/> of
    /// <typeparamref name="TElement"/> items keyed by <typeparamref name="TKey"/>.
    /// </summary>
    /// <typeparam name="TElement">The type of the items.</typeparam>
    /// <typeparam name="TKey">The type of the keys that <see cref="GetElementKey(TElement)"/> gives.</typeparam>
    public abstract class ConfigurationElementCollection<TElement, TKey> : System.Configuration.ConfigurationElementCollection, IEnumerable<TElement>, IExportableConfigurationElementCollection
        where TElement : ConfigurationElement
    {
        protected ConfigurationElementCollection()
        {
        }

        protected ConfigurationElementCollection(IEnumerable<TElement> items)
        {
            AddRange(items);
        }

        /// <summary>
        /// Gets the key of an item.
        /// </summary>
        protected abstract object GetElementKey(TElement element);

        protected sealed override object GetElementKey(ConfigurationElement element)
        {
            return GetElementKey((TElement)element);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return (ConfigurationElement)Activator.CreateInstance(typeof(TElement), true);
        }

        public void Add(TElement element)
        {
            BaseAdd(element);
        }

        /// <exception cref="ArgumentNullException">Thrown when <paramref name="elements"/> is <c>null</c>.</exception>
        public void AddRange(IEnumerable<TElement> elements)
        {
            if (elements == null)
                throw new ArgumentNullException(nameof(elements));

            foreach (var element in elements)
                Add(element);
        }

        public void Clear()
        {
            BaseClear();
        }

        /// <summary>
        /// Gets the item with the given key.
        /// </summary>
        public virtual bool TryGet(TKey key, out TElement result)
        {
            result = (TElement)BaseGet(key);
            return result != null;
        }

        /// <summary>
        /// Gets the first item whose key equals <paramref name="key"/> by <paramref name="comparer"/>.
        /// </summary>
        protected bool TryGet(TKey key, IEqualityComparer<TKey> comparer, out TElement result)
        {
            foreach (var element in this)
            {
                if (GetElementKey(element) is TKey elementKey && comparer.Equals(elementKey, key))
                {
                    result = element;
                    return true;
                }
            }

            result = null;
            return false;
        }

        public new IEnumerator<TElement> GetEnumerator()
        {
            var enumerator = base.GetEnumerator();
            while (enumerator.MoveNext())
                yield return (TElement)enumerator.Current;
        }

        ConfigurationElementCollection IExportableConfigurationElementCollection.Export()
        {
            var result = (ConfigurationElementCollection<TElement, TKey>)Activator.CreateInstance(GetType(), true);

            // The collection's own values first: a collection may check them when items are added.
            Properties.CopyTo(property => this[property], (property, value) => result[property] = value);
            foreach (var element in this)
                result.Add(element is ExportableConfigurationElement exportable ? (TElement)(object)exportable.Export() : element);

            return result;
        }
    }
}
