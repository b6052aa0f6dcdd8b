/*
 * Serializable, immutable snapshot that pairs an EvdaDor role with its CPU stress level.
 */
using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	[Serializable]
	public class CpuStressLevelModel
	{
		public EvdaDorRoles Role { get; }
		public StressLevel StressLevel { get; }

		public CpuStressLevelModel(EvdaDorRoles role, StressLevel stressLevel)
		{
			Role = role;
			StressLevel = stressLevel;
		}
	}
}
