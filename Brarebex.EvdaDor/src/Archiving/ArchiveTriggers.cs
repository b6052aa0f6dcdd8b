using System;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// The events of an email on which an archive profile archives it.
	/// </summary>
	[Flags]
	public enum ArchiveTriggers
	{
		None = 0,
		Delivered = 1,
		Rejected = 2
	}
}
