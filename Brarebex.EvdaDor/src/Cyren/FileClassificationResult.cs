using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// The constructor is marked for Json, so deserialization uses these names and the getter-only
	/// properties stay unchanged.
	/// </summary>
	public class FileClassificationResult
	{
		/// <summary>
		/// Number of threats detected in the scanned file.
		/// </summary>
		public int ThreatCount { get; }

		/// <summary>
		/// Type of the primary detected threat.
		/// </summary>
		public CommandAntiVirusDetectionType DetectedThreatType { get; }

		/// <summary>
		/// Accuracy of the primary detected threat.
		/// </summary>
		public CommandAntiVirusDetectionAccuracy DetectedThreatAccuracy { get; }

		/// <summary>
		/// Name of the primary detected threat.
		/// </summary>
		public string ThreatName { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="FileClassificationResult"/> class.
		/// </summary>
		/// <param name="threatCount">Number of threats detected in the scanned file.</param>
		/// <param name="detectedThreatType">Type of the primary detected threat.</param>
		/// <param name="detectedThreatAccuracy">Accuracy of the primary detected threat.</param>
		/// <param name="threatName">Name of the primary detected threat.</param>
		[JsonConstructor]
		public FileClassificationResult(int threatCount, CommandAntiVirusDetectionType detectedThreatType, CommandAntiVirusDetectionAccuracy detectedThreatAccuracy, string threatName)
		{
			ThreatCount = threatCount;
			DetectedThreatType = detectedThreatType;
			DetectedThreatAccuracy = detectedThreatAccuracy;
			ThreatName = threatName;
		}
	}
}
