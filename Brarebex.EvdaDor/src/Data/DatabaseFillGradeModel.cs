using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Only the settable data is serialized; the [JsonIgnore] values are recomputed on the client.
	/// </summary>
	[Serializable]
	public class DatabaseFillGradeModel
	{
		/// <summary>
		/// The role whose database was checked.
		/// </summary>
		public EvdaDorRoles Role { get; }

		/// <summary>
		/// The name of the checked database.
		/// </summary>
		public string DatabaseName { get; }

		/// <summary>
		/// The fill grade of the database (percentage of space used of the maximal available space).
		/// </summary>
		public double FillGrade { get; }

		/// <summary>
		/// The space used in bytes.
		/// </summary>
		public long UsedSpace { get; }

		/// <summary>
		/// The used space int GB (not serialized and thus only available on the client side).
		/// </summary>
		[JsonIgnore]
		public double UsedSpaceInGb => ((double)UsedSpace / 1024 / 1024 / 1024);

		/// <summary>
		/// The calculated fill grade is higher than the warning threshold.
		/// </summary>
		[JsonIgnore]
		public bool IsWarning => FillGrade > FillGradeWarningThreshold;

		/// <summary>
		/// The calculated fill grade is higher than the information threshold but lower or equal to the warning threshold.
		/// </summary>
		[JsonIgnore]
		public bool IsInformation => (FillGrade > FillGradeInfoThreshold) && !IsWarning;

		/// <summary>
		/// The threshold until a fill grade is neither information nor warning.
		/// </summary>
		public double FillGradeInfoThreshold { get; }

		/// <summary>
		/// The threshold where a fill grade becomes a warning.
		/// </summary>
		public double FillGradeWarningThreshold { get; }

		/// <summary>
		/// Json fills this constructor by parameter name, so renaming a parameter breaks
		/// deserialization of stored data.
		/// </summary>
		[JsonConstructor]
		public DatabaseFillGradeModel(EvdaDorRoles role, string databaseName, double fillGrade, long usedSpace, double fillGradeInfoThreshold, double fillGradeWarningThreshold)
		{
			Role = role;
			DatabaseName = databaseName;
			FillGrade = fillGrade;
			UsedSpace = usedSpace;
			FillGradeInfoThreshold = fillGradeInfoThreshold;
			// The thresholds are not checked against each other. With info 70 and warning 90, a
			// fill grade of 80 is information, 95 is warning and 70 is neither, since both checks
			// use ">".
			FillGradeWarningThreshold = fillGradeWarningThreshold;
		}
	}
}
