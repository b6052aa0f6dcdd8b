namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Whether a <see cref="Visual"/> is plain text or a value inserted into it.
	/// </summary>
	public enum VisualType
	{
		Text,
		Value
	}
}
