namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// How long archived emails are kept, and whether their files may be overwritten meanwhile.
	/// </summary>
	public enum RetentionBehavior
	{
		Unlimited,
		DeleteAfterRetentionPeriod,
		WriteProtectedDuringRetentionPeriod
	}
}
