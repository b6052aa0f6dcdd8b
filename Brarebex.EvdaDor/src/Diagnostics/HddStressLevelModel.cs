/*
 * Disk stress snapshot: it extends the CPU model with a drive name and byte counts, and derives a
 * fill grade that JSON serialization leaves out.
 */
using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Diagnostics
{
	[Serializable]
	public class HddStressLevelModel : CpuStressLevelModel
	{
		public string Drive { get; }
		public long TotalBytesOnDrive { get; }
		public long FreeBytesOnDrive { get; }
		[JsonIgnore]
		public double DriveFillGrade => 1 - ((double)FreeBytesOnDrive / TotalBytesOnDrive);

		public HddStressLevelModel(EvdaDorRoles role, StressLevel stressLevel, string drive, long totalBytesOnDrive, long freeBytesOnDrive) : base( role, stressLevel )
		{
			// The drive must not be null; the byte counts are stored as given.
			Drive = drive ?? throw new ArgumentNullException(nameof(drive));
			TotalBytesOnDrive = totalBytesOnDrive;
			FreeBytesOnDrive = freeBytesOnDrive;
		}
	}
}
