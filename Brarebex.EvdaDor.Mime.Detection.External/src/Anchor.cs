namespace Brarebex.EvdaDor.Mime.Detection.External
{
	/// <summary>
	/// Marks this assembly, the mime detector that NamedPipeProcess starts.
	/// </summary>
	public static class Anchor
	{
	}
}
