namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a performance counter. Implements the null pattern for the IPerformanceCounter interface.
	/// </summary>
	public class NullPerformanceCounter : IPerformanceCounter
	{
		/// <summary>
		/// Increments the performance counter value by one.
		/// </summary>
		public void Increment()
		{
		}

		/// <summary>
		/// Decrements the performance counter value by one.
		/// </summary>
		public void Decrement()
		{
		}

		/// <summary>
		/// Increments the performance counter value by the given value.
		/// </summary>
		/// <param name="value">The value to increment the performance counter value by.</param>
		public void IncrementBy(int value)
		{
		}

		/// <summary>
		/// Sets the performance counter value.
		/// </summary>
		/// <param name="value">The value to set the performance counter value to.</param>
		public void SetValue(long value)
		{
		}

		/// <summary>
		/// Deletes the performance counter instance from the system.
		/// </summary>
		public void Delete()
		{
		}

		/// <summary>
		/// Frees resources used by the performance counter object.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Provides a static instance of an null performance counter object.
		/// </summary>
		public static IPerformanceCounter Instance = new NullPerformanceCounter();

		/// <summary>
		/// Private so that Instance is the only object; callers can share it because every member
		/// does nothing and keeps no state.
		/// </summary>
		private NullPerformanceCounter()
		{
		}
	}
}
