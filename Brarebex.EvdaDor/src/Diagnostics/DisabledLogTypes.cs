using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// The logs that are switched off while a disk is under stress.
	/// </summary>
	[Flags]
	public enum DisabledLogTypes
	{
		None = 0,
		DebugLog = 1,
		SmtpLog = 2
	}
}
