using System;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Represents an entry in the Event Log.
	/// </summary>
	[Serializable]
	public sealed class EventLogEntry
	{
		/// <summary>
		/// Indicates when the application using the event log generated the event.
		/// </summary>
		public DateTime TimeGenerated { get; set; }
		/// <summary>
		/// Gets the localized message for the entry.
		/// </summary>
		public string Message { get; set; }
		/// <summary>
		/// Gets the event category for this event log entry.
		/// </summary>
		public string Category { get; set; }
		/// <summary>
		/// Gets the resource identifier that designates the message text of the event log entry.
		/// </summary>
		public long EventId { get; set; }
		/// <summary>
		/// Gets the simple name of the event type of this entry.
		/// </summary>
		public EventLogEntryType EntryType { get; set; }
		/// <summary>
		/// Grabs an identifier for the source of the event.
		/// </summary>
		public string Source { get; set; }
	}
}
