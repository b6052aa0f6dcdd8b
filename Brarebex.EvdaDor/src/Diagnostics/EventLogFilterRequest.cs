/*
 * Paged filter for event log queries: it selects entry types and roles, with a row offset and
 * count for paging.
 */
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Diagnostics
{
	public class EventLogFilterRequest : IPagableFilter
	{
		public LogEntryTypes LogEntryTypes { get; set; }

		/// <inheritdoc />
		public int RowOffset { get; set; }

		/// <inheritdoc />
		public int RowCount { get; set; }

		public EvdaDorRoles EvdaDorRoles { get; set; }
	}
}
