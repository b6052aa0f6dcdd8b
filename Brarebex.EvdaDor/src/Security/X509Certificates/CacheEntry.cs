using System;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Holds a CacheEntry with time since it has been cached.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public sealed class CacheEntry<T>
	{
		/// <summary>
		/// A stopwatch measures age with a monotonic clock, so changes to the system clock do not
		/// affect it.
		/// </summary>
		private Stopwatch Created { get; }

		/// <summary>
		/// Gets the cached item.
		/// </summary>
		/// <value>The item.</value>
		public T Item { get; private set; }

		/// <summary>
		/// Gets the time the item is cached.
		/// </summary>
		/// <value>The age.</value>
		public TimeSpan Age
		{
			get { return Created.Elapsed; }
		}

		/// <summary>
		/// Timing starts here, so Age counts from construction, not from the first access.
		/// </summary>
		public CacheEntry(T item)
		{
			Created = Stopwatch.StartNew();
			Item = item;
		}

	}
}
