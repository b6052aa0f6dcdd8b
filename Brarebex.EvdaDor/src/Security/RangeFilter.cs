/*
 * Optional paging bounds; both values are nullable and may be omitted.
 */
namespace Brarebex.EvdaDor.Security
{
	public class RangeFilter
	{
		public int? Offset { get; set; }
		public  int? Count { get; set; }
	}
}
