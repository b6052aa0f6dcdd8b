using System;
using System.Collections.Concurrent;

namespace Brarebex.IO
{
    /// <summary>
    /// Keeps up to a fixed number of instances for reuse. Allocate hands out a kept instance or a
    /// new one from the factory; Free takes an instance back while there is room.
    /// </summary>
    public class Pool<T> where T : class
    {
        private readonly Func<T> _Factory;
        private readonly int _Size;
        private readonly ConcurrentBag<T> _Items = new ConcurrentBag<T>();

        public Pool(Func<T> factory, int size = 32)
        {
            _Factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _Size = size;
        }

        public T Allocate() => _Items.TryTake(out var item) ? item : _Factory();

        public void Free(T item)
        {
            if (item != null && _Items.Count < _Size)
                _Items.Add(item);
        }
    }
}
