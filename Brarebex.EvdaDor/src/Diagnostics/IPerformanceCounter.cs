using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A performance counter.
	/// </summary>
	public interface IPerformanceCounter : IDisposable
	{
		void Increment();

		void Decrement();

		void IncrementBy(int value);

		void SetValue(long value);

		/// <summary>
		/// Deletes the performance counter instance from the system.
		/// </summary>
		void Delete();
	}
}
