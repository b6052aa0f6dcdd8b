/*
 * A serializable disk stress-level record for a role that also carries which log types were
 * disabled.
 */
using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Diagnostics
{
	[Serializable]
	public class LoggingDisabledHddStressLevelModel : HddStressLevelModel
	{
		public DisabledLogTypes DisabledLogTypes { get; }

		/// <summary>
		/// The base call reorders the arguments, putting stressLevel before drive.
		/// </summary>
		public LoggingDisabledHddStressLevelModel(EvdaDorRoles role, string drive, long totalBytesOnDrive, long freeBytesOnDrive, StressLevel stressLevel, DisabledLogTypes disabledLogTypes)
		: base(role, stressLevel, drive, totalBytesOnDrive, freeBytesOnDrive)
		{
			DisabledLogTypes = disabledLogTypes;
		}
	}
}
