/*
 * Extends the CPU stress change event data with a drive and its total and free bytes, so disk
 * level changes use the same event shape.
 */
namespace Brarebex.EvdaDor.Diagnostics
{
	public class HddStressLevelChangedEventArgs : CpuStressLevelChangedEventArgs
	{
		public string Drive { get; }
		public long TotalBytesOnDrive { get; }
		public long FreeBytesOnDrive { get; }

		public HddStressLevelChangedEventArgs(string drive, long totalBytesOnDrive, long freeBytesOnDrive, StressLevel oldStressLevel, StressLevel newStressLevel) : base(oldStressLevel, newStressLevel)
		{
			Drive = drive;
			TotalBytesOnDrive = totalBytesOnDrive;
			FreeBytesOnDrive = freeBytesOnDrive;
		}
	}
}
