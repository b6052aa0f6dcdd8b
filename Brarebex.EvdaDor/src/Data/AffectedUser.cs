namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// A object for the list of invalid users.
	/// </summary>
	public class AffectedUser
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AffectedUser"/> class.
		/// </summary>
		/// <param name="name">The name of the affected user.</param>
		/// <param name="issue">The issue during the import regarding the affected user.</param>
		public AffectedUser(string name, AutomaticUserImportIssue issue)
		{
			// Neither value is checked; a null name appears as an empty part in the report text.
			Name = name;
			Issue = issue;
		}

		/// <summary>
		/// Gets the name of the affected user.
		/// </summary>
		/// <value>
		/// The name of the affected user.
		/// </value>
		public string Name { get; }

		/// <summary>
		/// Gets the issue during the import regarding the affected user.
		/// </summary>
		/// <value>
		/// The issue during the import regarding the affected user.
		/// </value>
		public AutomaticUserImportIssue Issue { get; }
	}
}
