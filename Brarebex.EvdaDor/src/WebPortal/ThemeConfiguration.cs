namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// The theme the web portal shows a user.
	/// </summary>
	public class ThemeConfiguration
	{
	}
}
