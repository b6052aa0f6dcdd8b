namespace Brarebex.EvdaDor.Net
{
	/// <summary>
	/// The outcome of the SPF check of one domain.
	/// </summary>
	public class SpfValidationResult
	{
	}
}
