/*
 * Event data for a CPU stress level change, holding the level before and after the change, both
 * fixed at construction.
 */
using System;


namespace Brarebex.EvdaDor.Diagnostics
{
	public class CpuStressLevelChangedEventArgs : EventArgs
	{
		public StressLevel OldStressLevel { get; }

		public StressLevel NewStressLevel { get; }

		public CpuStressLevelChangedEventArgs(StressLevel oldStressLevel, StressLevel newStressLevel)
		{
			OldStressLevel = oldStressLevel;
			NewStressLevel = newStressLevel;
		}
	}
}
