namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A performance counter with one instance per <typeparamref name="T"/>.
	/// </summary>
	public interface IMultiInstancePerformanceCounter<T>
	{
		IPerformanceCounter this[T instance] { get; }
	}
}
