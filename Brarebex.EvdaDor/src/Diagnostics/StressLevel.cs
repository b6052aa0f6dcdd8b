namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// The load of a resource (CPU, disk) measured against its warning and critical thresholds.
	/// </summary>
	public enum StressLevel
	{
		Normal,
		Warning,
		Critical
	}
}
