namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Base of the settings the web portal holds for an entity such as a user.
	/// </summary>
	public class EntitySettings
	{
	}
}
