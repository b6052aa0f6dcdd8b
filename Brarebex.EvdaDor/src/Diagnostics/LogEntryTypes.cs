using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// A set of log entry types, e.g. to filter the event log.
	/// </summary>
	[Flags]
	public enum LogEntryTypes
	{
		None = 0,
		Information = 1,
		Warning = 2,
		Error = 4
	}
}
