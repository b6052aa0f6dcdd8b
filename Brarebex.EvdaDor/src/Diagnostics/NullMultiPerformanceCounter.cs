namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Provides a null value. Implements the null pattern for types implementing the IMultiInstancePerformanceCounter interface.
	/// </summary>
	/// <typeparam name="T">The type of the object containing the multiple instances.</typeparam>
	public class NullMultiPerformanceCounter<T> : IMultiInstancePerformanceCounter<T>
	{
		/// <summary>
		/// Returns a null performance counter.
		/// </summary>
		/// <param name="instance">Specifies an instance of the object.</param>
		/// <returns>Null performance counter.</returns>
		public IPerformanceCounter this[T instance] => NullPerformanceCounter.Instance;
	}
}
