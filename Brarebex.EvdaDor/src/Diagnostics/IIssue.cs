namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// An issue that is shown to the administrator.
	/// </summary>
	public interface IIssue
	{
		Severity Severity { get; }

		string Id { get; }

		/// <summary>
		/// The claim resource a user needs to see the issue.
		/// </summary>
		string ClaimResource { get; }

		/// <summary>
		/// Hands the issue text and its values to <paramref name="formatAction"/>.
		/// </summary>
		void Format(FormatAction formatAction);
	}
}
