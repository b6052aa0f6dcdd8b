using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents a specific exception stating that the <see cref="PerformanceCounterCategory" /> referred to does not exist.
	/// </summary>
	[Serializable]
	public class PerformanceCounterCategoryMissingException : Exception
	{
		private readonly string _CategoryName;

		/// <summary>
		/// The name of the category.
		/// </summary>
		public string CategoryName => _CategoryName;

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterCategoryMissingException" /> class.
		/// </summary>
		public PerformanceCounterCategoryMissingException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterCategoryMissingException" /> class.
		/// </summary>
		/// <param name="categoryName">Name of the category.</param>
		/// <param name="message">The message.</param>
		public PerformanceCounterCategoryMissingException(string categoryName, string message) : base(message)
		{
			// Unlike ParameterNotFoundException, a null or empty category name is stored without
			// any check.
			_CategoryName = categoryName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceCounterCategoryMissingException" /> class.
		/// </summary>
		/// <param name="categoryName">Name of the category.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public PerformanceCounterCategoryMissingException(string categoryName, string message, Exception innerException) : base(message, innerException)
		{
			// Derived PerformanceCounterMissingException passes its category name through here.
			_CategoryName = categoryName;
		}
	}
}
