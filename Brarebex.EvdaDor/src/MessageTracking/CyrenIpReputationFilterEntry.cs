/*
 * Records an IP reputation lookup for an address. It holds the risk level, the recommended action,
 * the range and class, the volume and spam ratio tuples and a valid bulk ratio, or only an error.
 * The type is marked obsolete, so using it raises compiler warnings.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	[Obsolete("Obsoleted in 14.0.5")]
	public sealed class CyrenIpReputationFilterEntry : ExtendableValidationEntry
	{
		public IPAddress IpAddress { get; }
		public string ReferenceId { get; }
		public int RiskLevel { get; }
		public IpReputationAction RecommendedAction { get; }
		public string IpRange { get; }
		public string IpClass { get; }
		public Tuple<int, int, int> Volume { get; }
		public Tuple<int, int> SpamRatio { get; }
		public int ValidBulkRatio { get; }

		/// <summary>
		/// Every value is stored as given, with no range or null checks. error defaults to null, so
		/// an entry built from lookup data has no error unless one is passed.
		/// </summary>
		[JsonConstructor]
		public CyrenIpReputationFilterEntry(IPAddress ipAddress, string referenceId, int riskLevel, IpReputationAction recommendedAction, string ipRange, string ipClass, Tuple<int, int, int> volume, Tuple<int, int> spamRatio, int validBulkRatio, string error = null) : base(error)
		{
			IpAddress = ipAddress;
			ReferenceId = referenceId;
			RiskLevel = riskLevel;
			RecommendedAction = recommendedAction;
			IpRange = ipRange;
			IpClass = ipClass;
			Volume = volume;
			SpamRatio = spamRatio;
			ValidBulkRatio = validBulkRatio;
		}

		/// <summary>
		/// The error-only constructor leaves the reference properties null and the numeric ones at
		/// zero.
		/// </summary>
		public CyrenIpReputationFilterEntry(string error) : base(error)
		{
		}

		protected override OperationType OperationType => OperationType.CyrenIpReputationFilterEntry;
	}
}
