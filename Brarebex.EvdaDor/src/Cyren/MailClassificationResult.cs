using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// ReferenceId is not serialized, so after a Json round trip it comes back as null.
	/// </summary>
	public class MailClassificationResult : FileClassificationResult
	{
		/// <summary>
		/// Reference ID of the classification process. Used for debugging purpose.
		/// </summary>
		[JsonIgnore]
		public string ReferenceId { get; }

		/// <summary>
		/// Status of the mail's spam classification.
		/// </summary>
		public SpamClassification SpamClassification { get; }

		/// <summary>
		/// Status of the mail's virus classification.
		/// </summary>
		public VirusClassification VirusClassification { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MailClassificationResult"/> class.
		/// </summary>
		/// <param name="referenceId">Reference ID of the classification process. Used for debugging purpose.</param>
		/// <param name="spamClassification">Status of the mail's spam classification.</param>
		/// <param name="virusClassification">Status of the mail's virus classification.</param>
		/// <param name="threatCount">Number of threats detected in the scanned file.</param>
		/// <param name="detectedThreatType">Type of the primary detected threat.</param>
		/// <param name="detectedThreatAccuracy">Accuracy of the primary detected threat.</param>
		/// <param name="threatName">Name of the primary detected threat.</param>
		[JsonConstructor]
		public MailClassificationResult(string referenceId, SpamClassification spamClassification, VirusClassification virusClassification, int threatCount, CommandAntiVirusDetectionType detectedThreatType, CommandAntiVirusDetectionAccuracy detectedThreatAccuracy, string threatName)
			: base(threatCount, detectedThreatType, detectedThreatAccuracy, threatName)
		{
			ReferenceId = referenceId;
			SpamClassification = spamClassification;
			VirusClassification = virusClassification;
		}

		/// <summary>
		/// Each read builds a new instance, so callers may not compare results against Default by
		/// reference.
		/// </summary>
		public static MailClassificationResult Default
		{
			get
			{
				// Zero threats and None for every status stand for "nothing detected"; empty
				// strings keep the name fields non-null.
				return new MailClassificationResult(string.Empty, SpamClassification.None, VirusClassification.None, 0, CommandAntiVirusDetectionType.None, CommandAntiVirusDetectionAccuracy.None, string.Empty);
			}
		}
	}
}
