using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a specific exception stating that the <see cref="PerformanceCounter" /> referred to does not exist.
	/// </summary>
	[Serializable]
	public sealed class PerformanceCounterMissingException : PerformanceCounterCategoryMissingException
	{
		/// <summary>
		/// The name of the counter.
		/// </summary>
		public string CounterName { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterMissingException" /> class.
		/// </summary>
		public PerformanceCounterMissingException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterMissingException" /> class.
		/// </summary>
		/// <param name="categoryName">Name of the category.</param>
		/// <param name="counterName">Name of the performance counter.</param>
		/// <param name="message">The message.</param>
		public PerformanceCounterMissingException(string categoryName, string counterName, string message) : base(categoryName, message)
		{
			// The counter name is not checked and may be null; the category name is kept by the
			// base class.
			CounterName = counterName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterMissingException" /> class.
		/// </summary>
		/// <param name="categoryName">Name of the category.</param>
		/// <param name="counterName">Name of the performance counter.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public PerformanceCounterMissingException(string categoryName, string counterName, string message, Exception innerException) : base(categoryName, message, innerException)
		{
			// This class derives from the category exception, so a catch for the category
			// exception also catches a missing counter.
			CounterName = counterName;
		}
	}
}
