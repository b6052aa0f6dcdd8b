using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Encapsulates the stress level of a disk. Also contains the log type of the logs that will be disabled.
	/// </summary>
	public class LogDisabledEventArgs : EventArgs
	{
		/// <summary>
		/// The type of the log to disable.
		/// </summary>
		public DisabledLogTypes LogTypes { get; }

		/// <summary>
		/// The drive on which the log will be disabled.
		/// </summary>
		public string Drive { get; }

		/// <summary>
		/// The total bytes of space on the disk.
		/// </summary>
		public long TotalBytesOnDrive { get; }

		/// <summary>
		/// The free bytes of space on the disk.
		/// </summary>
		public long FreeBytesOnDrive { get; }

		/// <summary>
		/// The stress level.
		/// </summary>
		public StressLevel StressLevel { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LogDisabledEventArgs"/> class.
		/// </summary>
		/// <param name="logTypes">The type of the log to disable.</param>
		/// <param name="drive">The drive on which the log will be disabled.</param>
		/// <param name="totalBytesOnDrive">The total bytes of space on the disk.</param>
		/// <param name="freeBytesOnDrive">The free bytes of space on the disk.</param>
		/// <param name="stressLevel">The stress level.</param>
		public LogDisabledEventArgs(DisabledLogTypes logTypes, string drive, long totalBytesOnDrive, long freeBytesOnDrive, StressLevel stressLevel)
		{
			// Only the drive is checked for null; the byte counts and stress level are stored as
			// given, so a free count above the total or a negative value passes through unchanged.
			LogTypes = logTypes;
			// Throwing here keeps Drive non-null for every consumer, including the replication
			// artifact that carries this object to other roles.
			Drive = drive ?? throw new ArgumentNullException(nameof(drive));
			TotalBytesOnDrive = totalBytesOnDrive;
			FreeBytesOnDrive = freeBytesOnDrive;
			StressLevel = stressLevel;
		}
	}
}
