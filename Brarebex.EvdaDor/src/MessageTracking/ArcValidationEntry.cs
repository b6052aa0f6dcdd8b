/*
 * Records the outcome of ARC chain validation as a tracking entry. It holds either an error string
 * alone, or the chain status, the failure reason and the intermediaries.
 */
using System;
using System.Collections.Generic;
using InfiniTec.Collection.Generic;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public sealed class ArcValidationEntry : ExtendableValidationEntry
	{
		public ArcChainStatus Status { get; }
		public ArcFailureReason FailureReason { get; }
		public IEnumerable<TrustableArcIntermediary> Intermediaries { get; }

		public ArcValidationEntry(string error) : base(error)
		{
		}

		/// <summary>
		/// Intermediaries is materialized once at construction. A null argument stays null.
		/// </summary>
		public ArcValidationEntry(ArcChainStatus status, ArcFailureReason failureReason, IEnumerable<TrustableArcIntermediary> intermediaries) : base(null)
		{
			Status = status;
			FailureReason = failureReason;
			Intermediaries = intermediaries?.MaterializeIfRequired();
		}

		/// <summary>
		/// Json.NET uses this constructor on deserialization, and it restores both the result
		/// fields and any stored error.
		/// </summary>
		[JsonConstructor]
		public ArcValidationEntry(ArcChainStatus status, ArcFailureReason failureReason, IEnumerable<TrustableArcIntermediary> intermediaries, string error) : base(error)
		{
			Status = status;
			FailureReason = failureReason;
			Intermediaries = intermediaries?.MaterializeIfRequired();
		}

		protected override OperationType OperationType => OperationType.ArcVerificationEntry;
	}
}
