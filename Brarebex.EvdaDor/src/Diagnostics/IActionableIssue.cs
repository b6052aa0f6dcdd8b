namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// An issue that offers an action to resolve it.
	/// </summary>
	public interface IActionableIssue : IIssue
	{
		string ActionName { get; }

		bool CanExecute();
	}
}
