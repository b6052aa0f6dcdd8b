/*
 * Thread-safe set of validation entries, built on a ConcurrentDictionary whose keys are the
 * entries and whose values are one shared placeholder object. Adding an entry that is already
 * present still leaves only one copy. Add ignores null, and Contains and Remove report null as
 * absent. Enumeration order is not guaranteed.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.MailValidation
{
    internal class ValidationEntryCollection : ICollection<ValidationEntry>
    {
        private readonly ConcurrentDictionary<ValidationEntry, object> _ValidationEntries = new ConcurrentDictionary<ValidationEntry, object>();
        private static readonly object DummyObject = new object();

        public IEnumerator<ValidationEntry> GetEnumerator()
        {
            return _ValidationEntries.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(ValidationEntry item)
        {
            if (item == null)
                return;

            // AddOrUpdate keeps the entry as a key in either case, so a repeated Add neither
            // throws nor increases Count. The entries' equality decides what counts as a repeat.
            _ValidationEntries.AddOrUpdate(item, DummyObject, (k, v) => DummyObject);
        }

        public void Clear()
        {
            _ValidationEntries.Clear();
        }

        public bool Contains(ValidationEntry item)
        {
            if (item == null)
                return false;

            return _ValidationEntries.ContainsKey(item);
        }

        public void CopyTo(ValidationEntry[] array, int arrayIndex)
        {
            _ValidationEntries.Keys.CopyTo(array, arrayIndex);
        }

        public bool Remove(ValidationEntry item)
        {
            if (item == null)
                return false;
            object val;
            return _ValidationEntries.TryRemove(item, out val);
        }

        public int Count => _ValidationEntries.Count;

        public bool IsReadOnly => false;
    }
}
