namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// The values a database connection is built from.
	/// </summary>
	public interface IDatabaseSettings
	{
		string ServerName { get; set; }

		string DatabaseName { get; set; }

		string UserName { get; set; }

		string Password { get; set; }
	}
}
