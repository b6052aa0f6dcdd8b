/*
 * Wraps a private ObservableCollection<T> and forwards both the generic and the non-generic list
 * interfaces to it, taking one private lock around most reads and writes. Each change in the inner
 * collection is raised again as this object's CollectionChanged, followed by a PropertyChanged for
 * Count. Because the inner collection raises its events inside the locked call, handlers run on
 * the changing thread while the lock is held. Enumeration walks a snapshot copied under the lock,
 * so later changes never disturb a running loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Brarebex.EvdaDor.UI.Common;

using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
using NotifyCollectionChangedEventHandler = System.Collections.Specialized.NotifyCollectionChangedEventHandler;

namespace Brarebex.EvdaDor.UI.Errors
{
    /// <summary>
    /// This is a thread save ObservableCollection implementation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [Serializable]
    public abstract class LockedObservableCollection<T> : System.Collections.Specialized.INotifyCollectionChanged, IList<T>, IList, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the actual items and is never exposed, so every change must pass through this
        /// wrapper.
        /// </summary>
        readonly ObservableCollection<T> _Collection;

        [field: NonSerialized]
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler? CollectionChanged;

        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged<TMember>(Expression<Func<TMember>> propertySelector)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(ExpressionExtension.GetPropertyName(propertySelector)));
        }

        /// <summary>
        /// This lock is separate from SyncRoot, which returns the inner collection's sync root, so
        /// code that locks SyncRoot is not excluded from these members.
        /// </summary>
        readonly object _CollectionLock = new();
        /// <summary>
        /// Subscribes once to the inner collection, so every change made through any member is
        /// forwarded.
        /// </summary>
        protected LockedObservableCollection()
        {
            _Collection = new ObservableCollection<T>();
            _Collection.CollectionChanged += this._Collection_CollectionChanged;
        }

        private void _Collection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The handler is copied into a local first so an unsubscribe on another thread cannot
            // null it between the check and the call. The sender passed on is the inner
            // ObservableCollection, not this wrapper.
            NotifyCollectionChangedEventHandler? handler = this.CollectionChanged;

            if (e is null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            handler?.Invoke(sender, e);

            // Count is announced after every change, even a Move or a replace that leaves it
            // unchanged. The inner collection's own PropertyChanged notifications are not
            // forwarded.
            this.OnPropertyChanged(() => this.Count);
        }

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        public void CopyTo(Array array, int index)
        {
            lock (_CollectionLock)
            {
                ((ICollection)_Collection).CopyTo(array, index);
            }
        }

        public object SyncRoot => ((ICollection)_Collection).SyncRoot;

        /// <summary>
        /// Reports the inner collection's flag, which does not reflect this wrapper's locking.
        /// </summary>
        public bool IsSynchronized => ((ICollection)_Collection).IsSynchronized;

        /// <summary>
        /// The non-generic Add returns the index of the new item; the inner list rejects a value
        /// that is not a T.
        /// </summary>
        public int Add(object value)
        {
            lock (_CollectionLock)
            {
                return ((IList)_Collection).Add(value);
            }
        }

        public bool Contains(object value)
        {
            lock (_CollectionLock)
            {
                return ((IList)_Collection).Contains(value);
            }
        }

        public int IndexOf(object value)
        {
            lock (_CollectionLock)
            {
                return ((IList)_Collection).IndexOf(value);
            }
        }

        public void Insert(int index, object value)
        {
            lock (_CollectionLock)
            {
                ((IList)_Collection).Insert(index, value);
            }
        }

        public void Remove(object value)
        {
            lock (_CollectionLock)
            {
                ((IList)_Collection).Remove(value);
            }
        }

        /// <summary>
        /// The setter casts with (T)value, so a value of another type throws InvalidCastException,
        /// and null fails when T is a value type.
        /// </summary>
        object? IList.this[int index]
        {
            get
            {
                lock (_CollectionLock)
                {
                    return _Collection[index];
                }
            }

            set
            {
                lock (_CollectionLock)
                {
                    _Collection[index] = (T)value;
                }
            }
        }

        public bool IsReadOnly => ((IList)_Collection).IsReadOnly;


        public bool IsFixedSize => ((IList)_Collection).IsFixedSize;

        public void Add(T item)
        {
            lock (_CollectionLock)
            {
                _Collection.Add(item);
            }
        }

        public void Clear()
        {
            lock (_CollectionLock)
            {
                _Collection.Clear();
            }
        }

        public void CopyTo(T[] array, int index)
        {
            lock (_CollectionLock)
            {
                _Collection.CopyTo(array, index);
            }
        }

        public bool Contains(T item)
        {
            lock (_CollectionLock)
            {
                return _Collection.Contains(item);
            }
        }

        /// <summary>
        /// Copies the items with ToList under the lock and enumerates that copy. For example, with
        /// items {a,b,c}, an Add of d during a foreach is not seen by that loop and raises no
        /// collection-modified error. Each call costs a full copy.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            lock (_CollectionLock)
            {
                return _Collection.ToList().GetEnumerator();
            }
        }

        public int IndexOf(T item)
        {
            lock (_CollectionLock)
            {
                return _Collection.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (_CollectionLock)
            {
                _Collection.Insert(index, item);
            }
        }

        public bool Remove(T item)
        {
            lock (_CollectionLock)
            {
                return _Collection.Remove(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_CollectionLock)
            {
                _Collection.RemoveAt(index);
            }
        }

        /// <summary>
        /// The lock covers only this read; Count can change right after it returns, so pairing it
        /// with an indexer call is not atomic.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_CollectionLock)
                {
                    return _Collection.Count;
                }
            }
        }

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the inner
        /// collection, and the lock is released as the exception leaves.
        /// </summary>
        public T this[int index]
        {
            get
            {
                lock (_CollectionLock)
                {
                    return _Collection[index];
                }
            }

            set
            {
                lock (_CollectionLock)
                {
                    _Collection[index] = value;
                }
            }
        }

        /// <summary>
        /// Raises a Move change followed by a Count notification, although the number of items
        /// stays the same.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            lock (_CollectionLock)
            {
                _Collection.Move(oldIndex, newIndex);
            }
        }
    }
}
